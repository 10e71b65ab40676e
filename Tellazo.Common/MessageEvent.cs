namespace Tellazo.Common
{
    /// <summary>
    /// Program-wide message channel: any part reports a message or an error, and whoever listens
    /// (the main window's log) shows it. Type 0 is a message, 1 an error.
    /// </summary>
    public static class MessageEvent
    {
        public static event MessageEventHandler Received;

        public static void Message(object sender, string msg)
        {
            Raise(sender, 0, msg);
        }

        public static void Error(object sender, string msg)
        {
            Raise(sender, 1, msg);
        }

        static void Raise(object sender, int type, string msg)
        {
            MessageEventHandler handler = Received;
            if (handler != null)
            {
                handler(sender, type, msg);
            }
        }
    }
}
