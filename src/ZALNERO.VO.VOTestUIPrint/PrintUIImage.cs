/*
 * Draws a row or column of ear images from a VO session onto a print-wizard page element, with an
 * optional header, per-image text and a frame. The session constructor keeps a VO session, and
 * PopulateTestData copies up to ImageCount images for the chosen ear side, from the end of that
 * session's list, into the images field. The PrintType and PrintSettings setters act as commands:
 * they change the rotation or border, run the type selector, or reload settings, and then refill
 * the images. Print(Graphics, IControl, bool) rotates the bounds and hands them to Print(Graphics,
 * Rectangle), which lays out and draws every image through DrawImage and AddImageInformation.
 */
namespace ZALNERO.VO.VOTestUIPrint
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Globalization;
    using Data;
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using ZenveNo.DatabaseInterface;
    using ZenveNo.PrintWizard;
    using ZenveNo.UI;
    using UI;
    using global::VOTestUIPrint.Properties;

    /// <summary>
    /// PrintTestResult class
    /// </summary>
    public class PrintUIImage : PrintElementBase, IPrintable, IDisposable
    {
        
        /// <summary>
        /// Names of the four page element types built in the constructor. The PrintType setter
        /// switches on these names, so the first is the plain element and the other three act as
        /// menu commands.
        /// </summary>
        private const string defaultType = "default";
        private const string printBorder = "Border";
        private const string rotateText = "Rotate";
        private const string selectTypes = "SelectType";

        /// <summary>
        /// Set from the session list in the constructor; when several VO sessions are passed, the
        /// last one wins. PopulateTestData reads images only from this field, so when it is null
        /// nothing but the header is printed.
        /// </summary>
        private readonly SessionData sessionData;
        /// <summary>
        /// Images to print, refilled by PopulateTestData and drawn in list order. Dispose disposes
        /// each one and then sets the field to null.
        /// </summary>
        private List<ImageData> images = new List<ImageData>();
        private IContainer components;
        /// <summary>
        /// Builds the picture for each ImageData in DrawImage, with or without pen strokes.
        /// </summary>
        private ImageTool tool = new ImageTool();

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintUIImage"/> class. Constructor
        /// </summary>
        public PrintUIImage()
        {
            this.InitializeComponent();
            this.PrintName = "VOImage";
            this.PrintDisplayName = Resource.VOImage;
            // Index 0 is the plain image element; the next line makes it the starting type.
            this.SetPrintTypes = new PageElementTypeCollection(new[]
                                                               {
                                                                   new PageElementType(defaultType, Resource.VOImage, true),
                                                                   new PageElementType(selectTypes, Resource.SelectType, false),
                                                                   new PageElementType(rotateText, Resource.Rotate, false),
                                                                   new PageElementType(printBorder, Resource.ToggleBorder, false)
                                                               });
            base.PrintType = this.GetPrintTypes[0];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrintUIImage"/> class. Constructor
        /// </summary>
        /// <param name="currentSessions">current sessions</param>
        public PrintUIImage(IEnumerable<ISession> currentSessions) : this()
        {
            var sessionCount = 0;
            if (currentSessions != null)
            {
                foreach (var session in currentSessions)
                {
                    // Null entries and sessions from other modules are skipped; each VO match
                    // overwrites sessionData.
                    if (session != null && session.Module == ModuleId.VO)
                    {
                        this.sessionData = new SessionData(session);
                        sessionCount++;
                    }
                }
            }

            // Fills the images list once the session is known; with no VO session the list stays
            // empty.
            this.PopulateTestData(this.SessionDataList);
        }

        /// <summary>
        /// PrintType Property
        /// </summary>
        public new PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }

            set
            {
                // Only the three command types do any work; the plain type and unknown names
                // return at once. base.PrintType is never assigned in this setter, so picking a
                // command keeps the current type.
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case selectTypes:
                            {
                                // Runs the type selector and then rebuilds the images from the
                                // current settings, so any new ear side or image count shows on
                                // the next print.
                                this.DisplayTypeSelector();
                                this.PopulateTestData(this.SessionDataList);
                            }

                            break;
                        case rotateText:
                            {
                                // Rotation steps by 90 degrees and wraps around: 270 + 90 = 360
                                // becomes 0, so it cycles through 0, 90, 180 and 270.
                                this.ElementSettings.Rotation += 90;
                                if (this.ElementSettings.Rotation >= 360)
                                {
                                    this.ElementSettings.Rotation = 0;
                                }

                                this.SetData();
                            }

                            break;
                        case printBorder:
                            {
                                this.ElementSettings.Border = !this.ElementSettings.Border;
                                this.SetData();
                            }

                            break;
                        default:
                            return;
                    }
                }
            }
        }

        /// <summary>
        /// PrintSettings Property
        /// </summary>
        public new string PrintSettings
        {
            get
            {
                return base.PrintSettings;
            }

            set
            {
                // GetData runs only when the text actually changes, but the images are rebuilt
                // either way.
                if (value != base.PrintSettings)
                {
                    base.PrintSettings = value;
                    this.GetData();
                }
                
                this.PopulateTestData(this.SessionDataList);
            }
        }

        /// <summary>
        /// Prints a page element.
        /// </summary>
        /// <param name="content">Graphic Object to draw on.</param>
        /// <param name="controlRef">The control that triggered this operation.</param>
        /// <param name="designMode">
        /// If <code>true</code> then this method was invoked from the PrintWizard:DesignTab.
        /// If <code>false</code> then this method was invoked from the PrintWizard:PreviewTab.
        /// </param>
        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            // The antialiasing hints apply to the header text, the information text and any shapes
            // drawn later.
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;
            // PrintBounds holds float values; truncation drops the fractions, so a width of 100.7
            // becomes 100.
            var rect = Rectangle.Truncate(controlRef.PrintBounds);
            if (this.Size != rect.Size)
            {
                this.Size = rect.Size;
            }

            // Rotate receives rect by ref, so both the drawing and the border below use whatever
            // rectangle it leaves behind.
            Shapes.Rotate(content, ref rect, this.ElementSettings.Rotation);
            this.Print(content, rect);
            if (this.ElementSettings.Border)
            {
                // Drawn last so that the frame sits over the images.
                DrawBorder(content, rect);
            }
        }

        /// <summary>
        /// Prints an existing Image
        /// </summary>
        /// <param name="content">Graphic Object to draw on.</param>
        /// <param name="rectFull">The rectangle.</param>
        protected void Print(Graphics content, Rectangle rectFull)
        {
            // Space in pixels between the header, the images and the outer edge.
            var gap = 6;
            var rectImages = rectFull;
            // print Header
            if (this.ElementSettings.Header != string.Empty)
            {
                var font = new Font("Arial", 16, FontStyle.Bold, GraphicsUnit.Pixel);
                var measureString = content.MeasureString(this.ElementSettings.Header, font);
                // Inflate by -h/2 moves the top down by h/2 and shrinks the height by h; the
                // offset then moves the area down another h/2. With h = 20, the image area starts
                // 20 pixels lower and keeps its bottom edge, which leaves a 20-pixel strip for the
                // header.
                rectImages.Inflate(0, -(int)(measureString.Height / 2));
                rectImages.Offset(0, (int)(measureString.Height / 2));
                var sf = new StringFormat(StringFormat.GenericTypographic);
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                // XOR flips NoClip, which GenericTypographic sets, so the header is clipped to its
                // rectangle and long text ends in an ellipsis.
                sf.FormatFlags ^= StringFormatFlags.NoClip;
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                // The header rectangle starts h above the image area, plus the gap, which places
                // it gap pixels below the original top.
                var rectangle = new Rectangle(rectImages.X, (int)(rectImages.Y - measureString.Height + gap), rectImages.Width, (int)measureString.Height);
                content.DrawString(this.ElementSettings.Header, font, Brushes.Black, rectangle, sf);
            }

            // With no images only the header is drawn; this check also covers an element already
            // disposed, whose list is null.
            if (images == null || images.Count == 0)
            {
                return;
            }

            // print Images
            rectImages.Inflate(-gap, -gap);
            // layout images horizontaly in rectangle
            if (rectImages.Width >= rectImages.Height)
            {
                // calculate size of chart according to length
                var width = (rectImages.Width - (gap * (images.Count - 1))) / images.Count;
                // Lays out along the longer side. Each cell gets an equal share of the width after
                // the gaps, and its height follows the first image's aspect ratio, which every
                // cell then shares. Example: an area of 600 by 300 with 3 images and a gap of 6
                // gives width (600 - 12) / 3 = 196, and a 4:3 image gives height 196 / 1.333 =
                // 147, which fits.
                var height = this.FixedAspectRatioHeight(content, width, images[0].Image);
                // If the cell is too tall, the height is capped to the area and the width is
                // recomputed from it, which leaves spare space at the right end.
                if (height > rectImages.Height)
                {
                    // SessionData is longer than the available width, make rectImages smaller
                    height = rectImages.Height;
                    width = this.FixedAspectRatioWidth(content, height, images[0].Image);
                }

                // draw chart on rectChart
                var rectImage = new Rectangle(rectImages.Left, rectImages.Top, width, height);
                // Each image is drawn and then labeled in the same cell; the cell then moves right
                // by one width plus the gap.
                foreach (var image in images)
                {
                    this.DrawImage(content, rectImage, image);
                    this.AddImageInformation(content, rectImage, image);
                    rectImage.Offset(width + gap, 0);
                }
            }
            else
            {
                // layout images vertically in rectangle
                var height = (rectImages.Height - (gap * (images.Count - 1))) / images.Count;
                // The vertical case mirrors the horizontal one: equal heights after the gaps, with
                // the width taken from the first image's ratio.
                var width = this.FixedAspectRatioWidth(content, height, images[0].Image);
                // If the cell is too wide, the width is capped and the height recomputed, which
                // leaves spare space at the bottom.
                if (width > rectImages.Width)
                {
                    // SessionData is wider than the available height, make chart rectangle smaller
                    width = rectImages.Width;
                    height = this.FixedAspectRatioHeight(content, width, images[0].Image);
                }

                // draw chart on rectangle
                var rectImage = new Rectangle(rectImages.Left, rectImages.Top, width, height);
                foreach (var image in images)
                {
                    this.DrawImage(content, rectImage, image);
                    this.AddImageInformation(content, rectImage, image);
                    // Cells step down by one height plus the gap.
                    rectImage.Offset(0, height + gap);
                }
            }
        }

        private void DrawImage(Graphics content, Rectangle arect, ImageData image)
        {
            Image imageCustomized = null;
            // Both branches get the picture from ImageTool. With ShowPenstroke the whole ImageData
            // is passed; otherwise only the bitmap and its angle are passed.
            if (ElementSettings.ShowPenstroke)
            {
                imageCustomized = this.tool.Combine(image);
            }
            else
            {
                imageCustomized = this.tool.Combine(image.Image, image.Angle);
            }

            if (this.ElementSettings.UseWhiteBorder)
            {
                // The overlay is drawn onto the combined image itself before that image goes to
                // the page.
                this.AddWhiteBorder(imageCustomized);
            }

            // The image is scaled to fill the cell, whose ratio comes from the first image in the
            // list.
            content.DrawImage(imageCustomized, arect);
        }

        private void AddWhiteBorder(Image image)
        {
            // The overlay resource is drawn at the top-left at its own size, then disposed right
            // away together with the Graphics.
            var border = Resource.whiteborder;
            var gBorder = Graphics.FromImage(image);
            gBorder.DrawImage(border, 0, 0);
            border.Dispose();
            gBorder.Dispose();
        }

        private void AddImageInformation(Graphics content, Rectangle arect, ImageData image)
        {
            // Writes up to three lines at the bottom-right of the cell: ear side, then date, then
            // time on the bottom line. Each line is drawn only if it is narrower than the cell.
            // The text is black over a white border and white otherwise.
            if (this.ElementSettings.ShowImageInformation)
            {
                var font = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Pixel);
                var sf = new StringFormat(StringFormat.GenericTypographic);
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                sf.FormatFlags ^= StringFormatFlags.NoClip;
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Near;
                Rectangle rect;
                var output = image.Earside.ToString();
                var size = content.MeasureString(output, font);
                if (size.Width < arect.Width)
                {
                    // The text box ends 3 pixels inside the cell's right and bottom edges, using
                    // GetElementRight and GetElementBottom.
                    rect = new Rectangle(
                        (int)(this.GetElementRight(content, arect) - size.Width),
                        (int)(this.GetElementBottom(content, arect) - size.Height),
                        (int)size.Width,
                        (int)size.Height);
                    // Moved up two text heights so that it sits above the date and time lines.
                    rect.Offset(0, -(int)(2 * size.Height));
                    content.DrawString(output, font, this.ElementSettings.UseWhiteBorder ? Brushes.Black : Brushes.White, rect, sf);
                }

                // The date uses the current culture's short date pattern.
                output = image.CreatedDateTime.ToString(DateTimeFormatInfo.CurrentInfo.ShortDatePattern);
                size = content.MeasureString(output, font);
                if (size.Width < arect.Width)
                {
                    rect = new Rectangle(
                        (int)(this.GetElementRight(content, arect) - size.Width),
                        (int)(this.GetElementBottom(content, arect) - size.Height),
                        (int)size.Width,
                        (int)size.Height);

                    // Moved up one text height, just above the time line.
                    rect.Offset(0, -(int)(size.Height));
                    content.DrawString(output, font, this.ElementSettings.UseWhiteBorder ? Brushes.Black : Brushes.White, rect, sf);
                }

                output = image.CreatedDateTime.ToString(DateTimeFormatInfo.CurrentInfo.LongTimePattern);
                size = content.MeasureString(output, font);
                if (size.Width < arect.Width)
                {
                    rect = new Rectangle(
                        (int)(this.GetElementRight(content, arect) - size.Width),
                        (int)(this.GetElementBottom(content, arect) - size.Height),
                        (int)size.Width,
                        (int)size.Height);
                    content.DrawString(output, font, this.ElementSettings.UseWhiteBorder ? Brushes.Black : Brushes.White, rect, sf);
                }
            }
        }

        /// <summary>
        /// Calculates where the right side of the element lies
        /// </summary>
        /// <param name="arect">element size</param>
        /// <param name="content">content size</param>
        /// <returns>the value where the right of the element lies</returns>
        private int GetElementRight(Graphics content, Rectangle arect)
        {
            // A 3-pixel inset from the right edge; content is not read.
            return arect.Left + arect.Width - 3;
        }

        /// <summary>
        /// Calculates where the bottom side of the element lies
        /// </summary>
        /// <param name="arect">
        /// The arect.
        /// </param>
        /// <param name="content">content size</param>
        /// <returns>the value where the bottom of the element lies</returns>
        private int GetElementBottom(Graphics content, Rectangle arect)
        {
            return arect.Top + arect.Height - 3;
        }

        // ReSharper disable UnusedParameter.Local
        private int FixedAspectRatioHeight(Graphics content, int wantedWidth, Image theImage)
        {
            // A missing image gives a size of 0, so the cell collapses.
            if (theImage == null)
            {
                return 0;
            }

            // Width over height: an 800 x 600 image gives 1.333, so a wanted width of 196 yields
            // 147.
            var aspectRatio = (float)theImage.Width / theImage.Height;
            return (int)(wantedWidth / aspectRatio);
        }

        private int FixedAspectRatioWidth(Graphics content, int wantedHeight, Image theImage)
        {
            if (theImage == null)
            {
                return 0;
            }

            var aspectRatio = (float)theImage.Width / theImage.Height;
            // For example, a ratio of 1.333 and a height of 150 give a width of 200.
            return (int)(wantedHeight * aspectRatio);
        }

        // ReSharper restore UnusedParameter.Local
        /// <summary>
        /// Extraxts TestDataSetList from session and populates the testData object.
        /// </summary>
        /// <param name="session">An instance of <see cref="SessionData"/>which contains the testDataSetList.</param>
        protected void PopulateTestData(IEnumerable<SessionData> session)
        {
            var count = 0;
            // Cleared first, so a failed check below leaves no stale images.
            this.images.Clear();
            // Works from the sessionData field. Images are added only when the set has image data
            // and the selected side has a non-empty list; EarSide.Both adds nothing.
            if (this.sessionData != null && this.sessionData.TestDataSet.ImageData)
            {
                if (this.ElementSettings.EarSide == EarSide.Right && this.sessionData.TestDataSet.ImageDataRight.Count > 0)
                {
                    // Walks backward from the last entry, so the end of the list is printed first.
                    // Example: with 5 entries and an ImageCount of 2, indices 4 and 3 are taken.
                    for (var i = this.sessionData.TestDataSet.ImageDataRight.Count - 1; i >= 0; i--)
                    {
                        var imageData = this.sessionData.TestDataSet.ImageDataRight[i];
                        this.images.Add(imageData);
                        count++;
                        // The check comes after adding, so an ImageCount of 0 or less still yields
                        // one image.
                        if (count >= this.ElementSettings.ImageCount)
                        {
                            return;
                        }
                    }
                }
                else if (this.ElementSettings.EarSide == EarSide.Left && this.sessionData.TestDataSet.ImageDataLeft.Count > 0)
                {
                    for (var i = this.sessionData.TestDataSet.ImageDataLeft.Count - 1; i >= 0; i--)
                    {
                        var imageData = this.sessionData.TestDataSet.ImageDataLeft[i];
                        this.images.Add(imageData);
                        count++;
                        if (count >= this.ElementSettings.ImageCount)
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed; otherwise, false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // Disposes every listed image and drops the list; after this, Print returns once the
            // header is drawn.
            if (this.images != null)
            {
                foreach (var image in images)
                {
                    image.Dispose();
                }

                this.images.Clear();
                this.images = null;
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// InitializeComponents
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(PrintUIImage));
            this.SuspendLayout();
            // 
            // PrintUIImage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "PrintUIImage";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
