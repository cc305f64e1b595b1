using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

using ZenveNo;
using ZenveNo.DatabaseInterface;
using ZenveNo.PrintWizard;
using ZenveNo.UI;

using ZALNERO.TEOAE.TECommonTestUI;
using ZALNERO.TEOAE.TETestData;
using ZALNERO.TEOAE.TETestUIPrint.SelectionDialogs;

namespace ZALNERO.TEOAE.TETestUIPrint
{
	/// <summary>
	/// Print element that lays out the emission test summary table. It sizes an off-screen table
	/// control to the page area, then walks that control's children and draws their labels onto the
	/// page graphics.
	/// </summary>
	public class PrintUITestSummary : PrintElementBase, IPrintable
	{
		private const string defaultType = "defalut";
		private const string printBorder = "Border";
		private const string resultText = "Result";
		private const int tablePadding = 3;
		private const string selectIndex = "SelectIndex";
		private const string selectEarSide = "SelectEarSide";
		private const string rotateText = "Rotate";

		readonly string printElementName = Properties.Resources.String_TestSummaryName;
		readonly UI.TEOAETestSummaryTable teoaeControl = new UI.TEOAETestSummaryTable();
		TESession teSession;

		#region Construction
		public PrintUITestSummary()
		{
			components = new System.ComponentModel.Container();
			PrintName = printElementName;
			PrintDisplayName = printElementName;
			SetPrintTypes = new PageElementTypeCollection(
				new PageElementType[]
                {
				    new PageElementType(defaultType, printElementName, true),
				    new PageElementType(selectEarSide, Properties.Resources.String_SelectEarSide, false),
				    new PageElementType(resultText, Properties.Resources.String_SelectResults, false),
				    new PageElementType(selectIndex, Properties.Resources.String_SelectIndex, false),
				    new PageElementType(printBorder, Properties.Resources.String_ToggleBorder, false),
				    new PageElementType(rotateText, Properties.Resources.String_Rotate, false)
			    });
			// Assigned through base so the new PrintType setter below runs no dialog or toggle
			// during construction.
			base.PrintType = GetPrintTypes[0];

			Padding = new Padding(tablePadding);
		}
		public PrintUITestSummary(IEnumerable<ISession> currentSessions) : this()
		{
			// Only the first TEOAE session is used. If there is none, teSession stays null and is
			// still passed to PopulateSessions.
			foreach (ISession currentSession in currentSessions)
			{
				if (currentSession.Module == ModuleId.TEOAE)
				{
					teSession = new TESession(currentSession);
					break;
				}
			}
			// Ear side and index go to the table before it is populated, so the first build
			// already uses the stored settings.
			teoaeControl.Earside = ElementSettings.EarSide;
			teoaeControl.TestIndex = ElementSettings.Index;
			teoaeControl.PopulateSessions(teSession);
		}
		#endregion

		#region Public functions
		/// <summary>
		/// Hides the base property. Setting a menu type runs its action instead of storing it, so
		/// the getter keeps returning the default type. Because this is new, not override, a caller
		/// holding a base-typed reference reaches the base setter instead.
		/// </summary>
		public new PageElementType PrintType
		{
			get { return base.PrintType; }
			set
			{
				if (value != null)
				{
					switch (value.Name)
					{
						case selectEarSide:
							// The dialog starts on the current side, and whatever it holds when
							// closed is written back.
							EarSelectionForm esForm = new EarSelectionForm();
							esForm.EarSide = ElementSettings.EarSide;
							esForm.ShowDialog();
							ElementSettings.EarSide = esForm.EarSide;
							teoaeControl.Earside = ElementSettings.EarSide;
							SetData();
							break;
						case selectIndex:
							DisplayIndexSelector();
							break;
						case resultText:
							// The twelve flags are seeded from settings, read back after the
							// dialog and passed to SetShow in its parameter order. A new result
							// column must be added to all three lists.
							ResultSelectionForm rFrom = new ResultSelectionForm();

							rFrom.ShowStimulusLevel = ElementSettings.ShowStimulusLevel;
							rFrom.ShowStimulusType = ElementSettings.ShowStimulusType;
							rFrom.ShowStimulusStability = ElementSettings.ShowStimulusStability;
							rFrom.ShowAcceptedSweeps = ElementSettings.ShowAcceptedSweeps;
							rFrom.ShowRejectedSweeps = ElementSettings.ShowRejectedSweeps;
							rFrom.ShowResponseRepro = ElementSettings.ShowResponseRepro;
							rFrom.ShowTotalOAE = ElementSettings.ShowTotalOAE;
							rFrom.ShowABMean = ElementSettings.ShowABMean;
							rFrom.ShowABDiff = ElementSettings.ShowABDiff;
							rFrom.ShowTestTime = ElementSettings.ShowTestTime;
							rFrom.ShowMEP = ElementSettings.ShowMEP;
							rFrom.ShowBands = ElementSettings.ShowBands;

							rFrom.ShowDialog();

							ElementSettings.ShowStimulusLevel = rFrom.ShowStimulusLevel;
							ElementSettings.ShowStimulusType = rFrom.ShowStimulusType;
							ElementSettings.ShowStimulusStability = rFrom.ShowStimulusStability;
							ElementSettings.ShowAcceptedSweeps = rFrom.ShowAcceptedSweeps;
							ElementSettings.ShowRejectedSweeps = rFrom.ShowRejectedSweeps;
							ElementSettings.ShowResponseRepro = rFrom.ShowResponseRepro;
							ElementSettings.ShowTotalOAE = rFrom.ShowTotalOAE;
							ElementSettings.ShowABMean = rFrom.ShowABMean;
							ElementSettings.ShowABDiff = rFrom.ShowABDiff;
							ElementSettings.ShowTestTime = rFrom.ShowTestTime;
							ElementSettings.ShowMEP = rFrom.ShowMEP;
							ElementSettings.ShowBands = rFrom.ShowBands;
							teoaeControl.SetShow(rFrom.ShowStimulusLevel, rFrom.ShowStimulusType, rFrom.ShowStimulusStability,
								rFrom.ShowAcceptedSweeps, rFrom.ShowRejectedSweeps, rFrom.ShowResponseRepro, rFrom.ShowTotalOAE,
								rFrom.ShowABMean, rFrom.ShowABDiff, rFrom.ShowTestTime, rFrom.ShowMEP, rFrom.ShowBands);
							SetData();
							break;
						case printBorder:
							ElementSettings.Border = !ElementSettings.Border;
							SetData();
							break;
						case rotateText:
							// Rotation cycles 0, 90, 180, 270; 270 + 90 = 360 wraps back to 0.
							ElementSettings.Rotation += 90;
							if (ElementSettings.Rotation >= 360)
							{
								ElementSettings.Rotation = 0;
							}
							SetData();
							break;
					}
				}
			}
		}

		/// <summary>
		/// SetData and GetData both rebuild the table from teSession with the stored index, so an
		/// index change shows up only after one of them runs.
		/// </summary>
		protected override void SetData()
		{
			base.SetData();
			teoaeControl.TestIndex = ElementSettings.Index;
			teoaeControl.PopulateSessions(teSession);
		}

		protected override void GetData()
		{
			base.GetData();
			teoaeControl.TestIndex = ElementSettings.Index;
			teoaeControl.PopulateSessions(teSession);
		}
		#endregion

		#region Print functions
		/// <summary>
		/// Prints the current mySet of session tests.
		/// Takes a Graphics as its value.
		/// </summary>
		/// <param name="content">The Graphics object we should draw the print on.</param>
		/// <param name="controlRef">The reference control used to set the bounds of the print.</param>
		/// <param name="designMode">Indicates if we are drawing on the control for the designer.</param>
		public void Print(Graphics content, IControl controlRef, bool designMode)
		{
			content.TextRenderingHint =  System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
			content.SmoothingMode = SmoothingMode.AntiAlias;

			// Rotate may rewrite bounds; the border below reuses them so it follows the rotation.
			Rectangle bounds = Rectangle.Truncate(controlRef.PrintBounds);
			Shapes.Rotate(content, ref bounds, ElementSettings.Rotation);
			Print(content, bounds);
			
			if (ElementSettings.Border)
			{
				DrawBorder(content, bounds);
			}
		}

		/// <summary>
		/// Prints the current mySet of session tests.
		/// Takes a Graphics object and a rectangle as its values.
		/// </summary>
		/// <param name="content">The Graphics object we should draw the print on.</param>
		/// <param name="r">The rectangle we should draw upon.</param>
		/// <param name="designMode">Indicates if we are drawing on the control for the designer.</param>
		public void Print(Graphics content, Rectangle r, bool designMode)
		{
            content.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;

			Rectangle bounds = r;
			// This overload always prints unrotated and never draws the border.
			Shapes.Rotate(content, ref bounds, 0);
			Print(content, bounds);
		}

		/// <summary>
		/// Prints the applicarion's current mySet of session tests.
		/// Takes a Graphics as its value.
		/// </summary>
		/// <param name="content">The Graphics object we should draw the print on.</param>
		/// /// <param name="bounds">The rectangle we should draw upon.</param>
		void Print(Graphics content, Rectangle bounds)
		{
			int x;
			int y;
			Point l = bounds.Location;
			// Content starts 5 pixels in from the top-left of the bounds.
			x = l.X + 5;
			y = bounds.Location.Y + 5;

			// The control takes the page size first so its child label positions match the print
			// area before they are read.
			teoaeControl.Location = bounds.Location;
			teoaeControl.Size = bounds.Size;

			teoaeControl.Earside = ElementSettings.EarSide;
			teoaeControl.SetShow(ElementSettings.ShowStimulusLevel, ElementSettings.ShowStimulusType, ElementSettings.ShowStimulusStability
				, ElementSettings.ShowAcceptedSweeps, ElementSettings.ShowRejectedSweeps, ElementSettings.ShowResponseRepro, ElementSettings.ShowTotalOAE
				, ElementSettings.ShowABMean, ElementSettings.ShowABDiff, ElementSettings.ShowTestTime, ElementSettings.ShowMEP, ElementSettings.ShowBands);

			teoaeControl.Invalidate();
			PrintSubControls(content, teoaeControl, new Point(x, y));
		}
		/// <summary>
		/// Child locations are relative to their parent, so each level adds the parent's offset. A
		/// label at (10, 4) in a panel at (20, 30), walked from (105, 205), lands at (135, 239).
		/// Types are compared exactly, so subclasses of these controls are neither drawn nor
		/// descended into.
		/// </summary>
		void PrintSubControls(Graphics g, Control c, Point parent)
		{
			foreach (Control sub in c.Controls)
			{
				Point p = new Point(sub.Location.X + parent.X, sub.Location.Y + parent.Y);

				if (typeof(ZenveNo.UI.Label) == sub.GetType())
				{
					ZenveNo.UI.Label lab = (ZenveNo.UI.Label)sub;
					// Labels under 5 pixels high are skipped, image and text alike.
					if (lab.Height < 5) continue;

					if (lab.Image != null)
					{
						// The image is drawn first so the text lands over it at the same point.
						g.DrawImage(lab.Image, p);
					}

					Brush textColour = new SolidBrush(lab.ForeColor);
					g.DrawString(lab.Text, lab.Font, textColour, p);
				}

				if (typeof(ZenveNo.UI.TableLayoutPanel) == sub.GetType() || typeof(ZenveNo.UI.Panel) == sub.GetType())
				{
					PrintSubControls(g, sub, p);
				}
			}
		}

		/// <summary>
		/// Draws the border of the Print after the rotational flip.
		/// </summary>
		/// <param name="g">The graphics to print with.</param>
		/// <param name="bounds">The bourdering box to print in.</param>
        public void DrawBorder(Graphics g, Rectangle bounds)
		{
			// The right and bottom lines go on the last column and row inside the bounds.
			bounds.Width--;
			bounds.Height--;
			// Square corners with a 1-pixel black pen.
			using (GraphicsPath path = Shapes.GetRectanglePath(bounds, Corners.None, 0))
			{
                g.DrawPath(Pens.Black, path);
			}
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is released only on an explicit Dispose, not from finalization.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintUITestSummary));
			this.SuspendLayout();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Name = "PrintUITestSummary";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
		}
		#endregion
	}
}
