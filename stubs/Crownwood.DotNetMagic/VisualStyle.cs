// Stand-in for the commercial docking library's visual styles (not served by any registry); the style is only stored.
namespace Crownwood.DotNetMagic.Common
{
    public enum VisualStyle
    {
        IDE
    }
}
