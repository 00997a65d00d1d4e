// Stand-in for the XUtils library (XUtilsGlobalDeskTop): progress of a long walk over items.
namespace XUtils.DialogsSimple
{
    public interface IUseProgressActivity
    {
        /// <summary>Total item count; 0 when unknown.</summary>
        void Items(int total);
        void Start();
        bool StopSignal { get; }
        void ItemActual(uint actual);
        void Hide();
    }
}
