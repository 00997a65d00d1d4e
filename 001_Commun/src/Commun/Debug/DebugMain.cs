/*
 * Writes debug lines into a WPF list view, newest first, tagging each by kind and counting sends
 * and receives for a sent/received tally in a text block. Both controls must be assigned before
 * any print while debug output is on, because PrintItem uses them directly.
 */
using Commun.AppExt;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Commun.Debug
{
    public class DebugMain
    {
        public static ListView ListViewOutput { get; set; }
        public static TextBlock TextBlockOutput { get; set; }

        public enum EnumType
        {
            App,
            Info,
            Send,
            Receive
        }

        public static int ItemsCountSend { get; set; }
        public static int ItemsCountRecv { get; set; }

        public static void PrintItemApp(string text)
        {
            PrintItem(text, EnumType.App);
        }
        public static void PrintItem(string text, EnumType type)
        {
            if (!CommunAppExt.DebugOutput) return;

            StringBuilder sb = new StringBuilder();
            switch (type)
            {
                case EnumType.App:
                    sb.Append("[App] ");
                    break;
                case EnumType.Info:
                    sb.Append("[Commun] ");
                    break;
                case EnumType.Send:
                    // Counters rise here, before the UI call, so the tally includes lines later
                    // dropped by the second flag check.
                    ItemsCountSend++;
                    sb.Append("<- ");
                    break;
                case EnumType.Receive:
                    ItemsCountRecv++;
                    sb.Append("-> ");
                    break;
            }
            sb.Append(text);

            // Invoke runs the delegate on the UI thread and blocks until it finishes; each call
            // builds its own line, so callers on other threads do not mix into it.
            ListViewOutput.Dispatcher.Invoke(new Action(() =>
            {
                // The flag is checked again on the UI thread, so output turned off meanwhile drops
                // this line.
                if (!CommunAppExt.DebugOutput) return;
                string stext = sb.ToString();
                // Inserting at index 0 keeps the newest line at the top.
                ListViewOutput.Items.Insert(0, stext);
                TextBlockOutput.Text = ItemsCountSend.ToString() + "/" + ItemsCountRecv.ToString();
            }));
        }
    }
}
