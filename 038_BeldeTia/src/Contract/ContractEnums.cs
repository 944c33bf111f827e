namespace BeldeTia.Contract
{
    /// <summary>
    /// Outcome of validating devices with CCW. Callers read the outcomes under several names;
    /// each alias stands for the same outcome.
    /// </summary>
    public enum ValidateResultStatus
    {
        VALIDATE_SUCCESS = 0,
        VALIDATE_FAIL,
        ADJUSTED,
        CANNOT_VALIDATE_BY_CCW,
        UNRESOLVED_DEVICES_EXIST,
        AlreadyValidated,
        OK = VALIDATE_SUCCESS,
        Valid = VALIDATE_SUCCESS,
        Error = VALIDATE_FAIL,
        NotValid = VALIDATE_FAIL,
        PartialOK = ADJUSTED,
        ValidExceptServices = ADJUSTED,
    }

    /// <summary>
    /// Role of a CCW location. Callers read the roles under several names; each alias stands for
    /// the same role.
    /// </summary>
    public enum CCWLocationType
    {
        InstallType = 0,
        Billing,
        Shipping,
        SoldTo,
        DeviceType,
        End_Customer,
        General,
        Secure,
        GenInternet,
        ToBeDetermined,
        Install = InstallType,
        InstallLocation = InstallType,
        BillingLocation = Billing,
        ShippingLocation = Shipping,
        ShipTo = Shipping,
        SoldToLocation = SoldTo,
    }
}
