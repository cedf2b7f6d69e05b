namespace FenviVan.MelvaTix.IxreTia {
    /// <summary>
    /// Kind of a trapezoidal profile, stored with the profile data.
    /// </summary>
    public enum eTrapezProfileTyp {
    }
}
