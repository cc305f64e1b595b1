// Stand-in for the commercial docking library's docking states (not served by any registry).
namespace Crownwood.DotNetMagic.Docking
{
    public enum State
    {
        DockLeft,
        DockRight,
        DockTop,
        DockBottom
    }
}
