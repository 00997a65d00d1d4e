/*
 * Tab page that edits the send interval, receive interval and receive mode of the shared
 * connection setup. ClassesToDlg must run first, because it takes the record from the wrapper
 * passed in objs[0]. SetValues then fills the controls from that record, and GetValues writes the
 * controls back into it.
 */
using System.Windows;
using System.Windows.Controls;

using XUtils.DialogsSimple;
using XUtils.Setup;
using XUtils.Enum;



using Commun.Global;

namespace Commun.Connects.Base
{
    public partial class UCCnctConfig01 : UserControl, ITabControlItemgInfoUserControl
    {
        public UCCnctConfig01()
        {
            InitializeComponent();
        }

        //--

        SetupConnectionType setup = null;

        public void ClassesToDlg(object[] objs)
        {
            try
            {
                //main
                setup = (objs[0] as SetupWrapper<SetupConnectionType>).Items;
            }
            catch
            {
                // A null or empty array, or a first element that is not the expected wrapper, ends
                // here with setup null, so SetValues and GetValues need an earlier successful
                // call.
                setup = null;
            }
        }

        public void SetValues()
        {
            nudPaketsSendInterval.ValueInt = setup.paketsSendInterval;
            nudPaketsRecvInterval.ValueInt = setup.paketsRecvInterval;

            Enum02<ConstsGlobal.EnumReceiveType>.ToComboBox(RecvType, setup.paketRecvType, null);
        }
        

        public void GetValues()
        {
            setup.paketsSendInterval = nudPaketsSendInterval.ValueInt;
            setup.paketsRecvInterval = nudPaketsRecvInterval.ValueInt;

            setup.paketRecvType = Enum02<ConstsGlobal.EnumReceiveType>.FromComboBox(RecvType);
        }
    }
}
