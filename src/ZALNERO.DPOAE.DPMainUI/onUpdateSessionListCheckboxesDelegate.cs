namespace ZALNERO.DPOAE.DPMainUI
{
    /// <summary>
    /// UpdateSessionListCheckboxes, posted to the UI thread.
    /// </summary>
    public delegate void onUpdateSessionListCheckboxesDelegate(bool uncheckall);
}
