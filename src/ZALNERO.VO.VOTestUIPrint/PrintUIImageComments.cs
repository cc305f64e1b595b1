namespace ZALNERO.VO.VOTestUIPrint
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Globalization;
    using System.Windows.Forms;
    using Data;
    using ZenveNo.DatabaseInterface;
    using ZenveNo.GeneralSuiteAndModuleInterface;
    using ZenveNo.PrintWizard;
    using ZenveNo.UI;
    using UI;
    using global::VOTestUIPrint.Properties;

    /// <summary>
    /// Image and comments page element: the latest images of one ear of the VO session, each in a
    /// row with its comment beside it.
    /// </summary>
    public class PrintUIImageComments : PrintElementBase, IPrintable
    {
        /// <summary>
        /// These names must match the cases in the PrintType setter. Each entry but the first acts
        /// as a menu command.
        /// </summary>
        private const string defaultType = "default";
        private const string selectTypes = "SelectType";
        private const string formatText = "FormatText";
        private const string rotateText = "Rotate";
        private const string printBorder = "Border";

        private ImageTool tool = new ImageTool();

        public PrintUIImageComments()
        {
            this.PrintName = "VOImageComments";
            this.PrintDisplayName = Resource.VOImageComments;
            this.SetPrintTypes = new PageElementTypeCollection(new[]
                                                               {
                                                                   new PageElementType(defaultType, Resource.VOImageComments, true),
                                                                   new PageElementType(selectTypes, Resource.SelectType, false),
                                                                   new PageElementType(formatText, Resource.FormatText, false),
                                                                   new PageElementType(rotateText, Resource.Rotate, false),
                                                                   new PageElementType(printBorder, Resource.ToggleBorder, false)
                                                               });
            base.PrintType = this.GetPrintTypes[0];
        }

        /// <summary>
        /// Takes the VO sessions among the given ones; the last of them is printed, as in the
        /// image element.
        /// </summary>
        public PrintUIImageComments(IEnumerable<ISession> currentSessions) : this()
        {
            if (currentSessions != null)
            {
                foreach (var session in currentSessions)
                {
                    if (session != null && session.Module == ModuleId.VO)
                    {
                        this.SessionDataList.Add(new SessionData(session));
                    }
                }
            }
        }

        /// <summary>
        /// The default type is the element itself; the others are commands that change the
        /// settings and leave the type as it is.
        /// </summary>
        public new PageElementType PrintType
        {
            get
            {
                return base.PrintType;
            }

            set
            {
                if (value != null)
                {
                    switch (value.Name)
                    {
                        case selectTypes:
                            this.DisplayTypeSelector();
                            break;
                        case formatText:
                            this.DisplayFormatDialog();
                            break;
                        case rotateText:
                            this.ElementSettings.Rotation += 90;
                            if (this.ElementSettings.Rotation >= 360)
                            {
                                this.ElementSettings.Rotation = 0;
                            }

                            this.SetData();
                            break;
                        case printBorder:
                            this.ElementSettings.Border = !this.ElementSettings.Border;
                            this.SetData();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the header, then one row an image: the image at its aspect ratio on the left
        /// (at most half the width), and the image information and comment on the right.
        /// </summary>
        protected override void Print(Graphics content, Rectangle rectFull)
        {
            var gap = 6;
            var rectRows = rectFull;
            if (this.ElementSettings.Header != string.Empty)
            {
                var headerFont = new Font(this.Font, FontStyle.Bold);
                var height = (int)content.MeasureString(this.ElementSettings.Header, headerFont).Height;
                Shapes.DrawText(content, new Rectangle(rectRows.X, rectRows.Y + gap, rectRows.Width, height), this.ElementSettings.Header, headerFont, ContentAlignment.MiddleCenter, Color.Black);
                rectRows.Y += height + gap;
                rectRows.Height -= height + gap;
                headerFont.Dispose();
            }

            var images = this.GetImages();
            if (images.Count == 0)
            {
                return;
            }

            rectRows.Inflate(-gap, -gap);
            var rowHeight = (rectRows.Height - (gap * (images.Count - 1))) / images.Count;
            var rectRow = new Rectangle(rectRows.Left, rectRows.Top, rectRows.Width, rowHeight);
            foreach (var image in images)
            {
                var imageHeight = rowHeight;
                var imageWidth = (int)(rowHeight * (float)image.Image.Width / image.Image.Height);
                if (imageWidth > rectRow.Width / 2)
                {
                    imageWidth = rectRow.Width / 2;
                    imageHeight = (int)(imageWidth * (float)image.Image.Height / image.Image.Width);
                }

                var imageCustomized = this.ElementSettings.ShowPenstroke
                                          ? this.tool.Combine(image)
                                          : this.tool.Combine(image.Image, image.Angle);
                content.DrawImage(imageCustomized, new Rectangle(rectRow.Left, rectRow.Top, imageWidth, imageHeight));
                imageCustomized.Dispose();

                var text = image.Comment;
                if (this.ElementSettings.ShowImageInformation)
                {
                    text = image.Earside + " " + image.CreatedDateTime.ToString(DateTimeFormatInfo.CurrentInfo.ShortDatePattern) + " "
                           + image.CreatedDateTime.ToString(DateTimeFormatInfo.CurrentInfo.LongTimePattern) + "\n" + text;
                }

                var rectText = new Rectangle(rectRow.Left + imageWidth + gap, rectRow.Top, rectRow.Width - imageWidth - gap, rowHeight);
                Shapes.DrawText(content, rectText, text, this.Font, ContentAlignment.TopLeft, Color.Black, HotkeyPrefix.None, true);
                rectRow.Offset(0, rowHeight + gap);
            }
        }

        /// <summary>
        /// The latest ImageCount images of the chosen ear in the last VO session, the latest first.
        /// </summary>
        private List<ImageData> GetImages()
        {
            var images = new List<ImageData>();
            if (this.SessionDataList.Count == 0)
            {
                return images;
            }

            var testDataSet = this.SessionDataList[this.SessionDataList.Count - 1].TestDataSet;
            var earImages = this.ElementSettings.EarSide == EarSide.Right ? testDataSet.ImageDataRight : testDataSet.ImageDataLeft;
            for (var i = earImages.Count - 1; i >= 0 && images.Count < this.ElementSettings.ImageCount; i--)
            {
                images.Add(earImages[i]);
            }

            return images;
        }

        /// <summary>
        /// Lets the user pick the ear, the number of images and the header; stored on OK.
        /// </summary>
        protected override void DisplayTypeSelector()
        {
            using (var dialog = new CommentsProperties())
            {
                dialog.Header = this.ElementSettings.Header;
                dialog.EarSide = this.ElementSettings.EarSide;
                dialog.ImageCount = this.ElementSettings.ImageCount;
                dialog.ShowImageInformation = this.ElementSettings.ShowImageInformation;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.ElementSettings.Header = dialog.Header;
                    this.ElementSettings.EarSide = dialog.EarSide;
                    this.ElementSettings.ImageCount = dialog.ImageCount;
                    this.ElementSettings.ShowImageInformation = dialog.ShowImageInformation;
                    this.SetData();
                }
            }
        }
    }
}
