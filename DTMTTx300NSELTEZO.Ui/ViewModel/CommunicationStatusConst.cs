namespace DTMTTx300NSELTEZO.Ui.ViewModel
{
    /// <summary>
    /// Communication Status Const
    /// </summary>
    public class CommunicationStatusConst
    {
        /// <summary>
        /// The connected
        /// </summary>
        public const string Connected = "Connected";

        /// <summary>
        /// The disconnected
        /// </summary>
        public const string Disconnected = "Disconnected";

        /// <summary>
        /// The not connected
        /// </summary>
        public const string NotConnected = "NotConnected";

        /// <summary>
        /// The disturbed
        /// </summary>
        public const string Disturbed = "Disturbed";

        /// <summary>
        /// The standby
        /// </summary>
        public const string Standby = "Standby";

        /// <summary>
        /// The aborted
        /// </summary>
        public const string Aborted = "Aborted";

        /// <summary>
        /// The invalid device
        /// </summary>
        public const string InvalidDevice = "InvalidDevice";

        /// <summary>
        /// The connecting
        /// </summary>
        public const string Connecting = "Connecting";

        /// <summary>
        /// The checking
        /// </summary>
        public const string Checking = "Checking";

        /// <summary>
        /// The disconnecting
        /// </summary>
        public const string Disconnecting = "Disconnecting";
    }
}
