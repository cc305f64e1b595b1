/// <summary>
/// Declares a class with no state and a public constructor that does nothing.
/// </summary>
class ResFinder
{
    public ResFinder()
    {
    }
}
