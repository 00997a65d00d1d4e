using System;
using Commun.Global;

namespace Commun.Connects.Base
{
    /// <summary>
    /// Тип класса связи
    /// </summary>
    public enum EnumConnectType 
	{ 
		/// <summary>
		/// Kinds of link class; raw USB has no member here.
		/// </summary>
		SerialPort, 
		FTDIChip, 
		BlueTooth 
	};

    /// <summary>
    /// Интерфейс для всех типов связей
    /// </summary>
    public interface IConnect 
	{
        /// <summary>
        /// Отображать вывод на экран 
        /// </summary>
        bool ShowDebugInfo { get; set; }
        
        /// <summary>
        /// Начать соединение
        /// </summary>
        /// <returns>
        /// true - соединение начато
        /// </returns>
        bool Start();

        /// <summary>
        /// Остановить соединение
        /// </summary>
        void Stop();

        /// <summary>
        /// Соеденинение открыто
        /// </summary>
	    bool IsOpen { get; }

        /// <summary>
        /// Передать строку
        /// </summary>
        /// <param name="paketOut">Строка для передачи. 
        /// Это может быть просто последовательность UTF-8 cимволов, 
        /// так и последовательность HEX-cимволов, что зависит от установки ReceiveType</param>
	    void Send(String paketOut);

        /// <summary>
        /// Тип приема
        /// </summary>
        ConstsGlobal.EnumReceiveType ReceiveType { get; set; }

        /// <summary>
        /// Принять байты
        /// </summary>
        /// <param name="buffer">bписать принятые данные в</param>
        /// <param name="bufferSize">Размер буфера</param>
        /// <returns>Количество байт для приема</returns>
	    int Receive(ref Byte[] buffer, int bufferSize);
    }
}
