/*
 * Contract for a disposable page element that reports its print types, name, saved template
 * settings, display text and image, and visibility, and draws itself onto a Graphics through
 * Print.
 */
using System;
using System.Drawing;
using ZenveNo.PrintWizard;
using System.ComponentModel;

namespace ZenveNo.PrintWizard
{
  public interface IPrintable : IDisposable
  {
    [DescriptionAttribute("Get the printtypes")]
    PageElementTypeCollection GetPrintTypes { get; }

    [DescriptionAttribute("The PrintType")]
    PageElementType PrintType { get; set; }

    [DescriptionAttribute("Name of the printable")]
    string PrintName { get; }

    [DescriptionAttribute("Additional print settings to saved with the template")]
    string PrintSettings { get; set; }

    [LocalizableAttribute(true), DescriptionAttribute("The text to display")]
    string PrintDisplayName { get; }
    
    [DescriptionAttribute("The image to display")]
    Bitmap PrintDisplayImage { get; }

    [DescriptionAttribute("Whether the element is printed")]
    bool Visible { get; set; }

    /// <summary>
    /// Print receives the target Graphics, the control supplying geometry and scale, and whether
    /// drawing happens in design mode.
    /// </summary>
    [DescriptionAttribute("Force render")]
    void Print(Graphics content, IControl controlRef, bool designMode);
  }
}
