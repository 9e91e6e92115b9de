namespace DTMTTx300NSELTEZO.Ui.ViewModel
{
    /// <summary>
    /// Device Health Const
    /// </summary>
    public class DeviceHealthConst
    {
        /// <summary>
        /// The failure
        /// </summary>
        public const string Failure = "Failure";

        /// <summary>
        /// The checkfunction
        /// </summary>
        public const string Checkfunction = "Check function";

        /// <summary>
        /// The outofspecification
        /// </summary>
        public const string Outofspecification = "Out of specification";

        /// <summary>
        /// The maintenancerequired
        /// </summary>
        public const string Maintenancerequired = "Maintenance required";

        /// <summary>
        /// The diagnosisactive
        /// </summary>
        public const string Diagnosisactive = "Diagnosis active";

        /// <summary>
        /// The good
        /// </summary>
        public const string Good = "Good";
    }
}
