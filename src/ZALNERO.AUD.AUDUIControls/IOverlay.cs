namespace ZALNERO.AUD.AUDUIControls
{
    /// <summary>
    /// A layer of markers and curves drawn over an audiogram chart, added by Attatch and removed by
    /// Deattach; setting Show does either.
    /// </summary>
    internal interface IOverlay
    {
        void Attatch();

        void Deattach();

        bool Show { get; set; }
    }
}
