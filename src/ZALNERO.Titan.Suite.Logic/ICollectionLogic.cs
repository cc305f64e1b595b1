namespace ZALNERO.Titan.Suite.Logic
{
    /// <summary>
    /// Edits the items of a master object on a working copy: items are added, removed and moved,
    /// and Apply hands the working copy to the master.
    /// </summary>
    public interface ICollectionLogic<TMaster, TItem>
    {
    }
}
