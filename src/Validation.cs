using System;
using Rhino.PlugIns;

namespace ZenviNia
{
    /// <summary>
    /// Licence state. The only licence is a lease Rhino's licensing hands to OnLeaseChanged (the
    /// handler ggPlugin.getLicense registers); every check is VALID only while that lease is held
    /// and has not expired.
    /// </summary>
    public class Validation
    {
        public enum VALIDATE { VALID, INVALID, EXPIRED }
        public static Validation Instance { get; } = new Validation();
        internal static Validation bqb { get { return Instance; } }
        private LicenseLease mLease;

        // Rhino calls this when a lease is granted, renewed or taken back (null lease).
        public void OnLeaseChanged(LicenseLeaseChangedEventArgs args, System.Drawing.Icon icon)
        {
            mLease = args == null ? null : args.Lease;
        }
        public VALIDATE Validate()
        {
            if (mLease == null)
                return VALIDATE.INVALID;
            return mLease.Expiration > DateTime.UtcNow ? VALIDATE.VALID : VALIDATE.EXPIRED;
        }
        public VALIDATE CheckLicense(ref string message)
        {
            VALIDATE v = Validate();
            if (v != VALIDATE.VALID)
                message = "License Error: " + v.ToString();
            return v;
        }
        public VALIDATE CheckAlternateLicense(ref string message)
        {
            return CheckLicense(ref message);
        }
        // There is no licence file: the file check answers from the same lease.
        public VALIDATE CheckFileLicense()
        {
            return Validate();
        }
        internal VALIDATE brt(ref string message)
        {
            return CheckLicense(ref message);
        }
        internal VALIDATE brj()
        {
            return Validate();
        }
    }
}
