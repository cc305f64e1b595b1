/*
 * Renders an image with or without its strokes depending on the HideStroke setting in a
 * ProtocolSetup. This Combine hides the base method instead of overriding it, so it runs only
 * through an ImageToolEx reference. Because the constructor uses the base parameterless
 * constructor, the mapping sizes stay empty.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using ZALNERO.VO.SettingsData;

namespace ZALNERO.VO.Data
{
	/// <summary>
	/// Image tool that honours the protocol setting for hiding strokes.
	/// </summary>
	public class ImageToolEx:ImageTool
	{
        private ProtocolSetup settings;

        public ImageToolEx(ProtocolSetup protocol) {
            this.settings = protocol;
        }

        public Image Combine(ImageData imageData) {

            if (imageData == null || this.settings == null)
                throw new Exception("Cannot Combine and image with ImageData==null or Settings==null!");

            if (this.settings.HideStroke)
                return Combine(imageData.Image, imageData.Angle);
            else
                return Combine(imageData.Image, imageData.Angle, imageData.FreeStroke);
        }
	}
}
