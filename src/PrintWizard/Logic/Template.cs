using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using ZenveNo.PrintWizard.Data;
using ZenveNo.PrintWizard.UI;
using ZenveNo.XmlTools;

namespace ZenveNo.PrintWizard.Logic
{
	/// <summary>
	/// Describes a sheet of paper containing one page, with one or more elements to be printed.
	/// </summary>
	internal class Template
	{

		#region Types
		/// <summary>
		/// Collection of Pages
		/// </summary>
		/// <remarks>
		/// we derive from List for ease of use and add a minimum of boiler-plate code to support XML serialization
		/// </remarks>
		[Serializable]
		public class PageCollection : IList<Page>
		{
			/// <summary>
			/// The pages held by this collection.
			/// </summary>
			private readonly ArrayList pages;

			/// <summary>
			/// Create an empty Page collection.
			/// </summary>
			public PageCollection( )
			{
				// The pages are kept in an untyped ArrayList, so every read has to be cast back to
				// Page.
				pages = new ArrayList( );
			}

			/// <summary>
			/// Create a Page collection initialized with the given elements.
			/// </summary>
			/// <param name="initializingPages"></param>
			public PageCollection( Page[] initializingPages ) : this( )
			{
				pages.AddRange( initializingPages );
			}

			/// <param name="c"></param>
			public virtual void AddRange( ICollection c )
			{
				pages.AddRange( c );
			}

			#region IEnumerable

			///<summary>
			///Returns an enumerator that can iterate through the collection.
			///</summary>
			///
			///<returns>
			///A <see cref="T:System.Collections.IEnumerator"></see> that can be used to iterate through the collection.
			///</returns>
			///<filterpriority>2</filterpriority>
			public IEnumerator<Page> GetEnumerator()
			{
				foreach (Page page in pages)
					yield return page;
			}

			//Disable csharp compiler warning #0108: hide inherited member.
			#pragma warning disable 0108

			/// <summary>
			/// Enumerate the Pages
			/// </summary>
			/// <returns></returns>
			IEnumerator IEnumerable.GetEnumerator( )
			{
				return pages.GetEnumerator( );
			}

			#pragma warning restore 0108

			#endregion


			#region Implementation of IList<Page>
			/// <summary>
			/// Retrieves the index of a specified item in the collection.
			/// </summary>
			/// <param name="page">The item to locate in the collection.</param>
			/// <returns>
			/// The index of item if found in the collection; otherwise, -1.
			/// </returns>
			public int IndexOf(Page page)
			{
				return pages.IndexOf(page);
			}

			/// <summary>
			/// Inserts an item to the <see cref="T:System.Collections.Generic.IList`1"/> at the specified index.
			/// </summary>
			/// <param name="index">The zero-based index at which item should be inserted.
			///                 </param><param name="page">The object to insert into the <see cref="T:System.Collections.Generic.IList`1"/>.
			///                 </param><exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.
			///                 </exception><exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.IList`1"/> is read-only.
			///                 </exception>
			public void Insert(int index, Page page)
			{
				pages.Insert(index, page);
			}

			/// <summary>
			/// Removes the <see cref="T:System.Collections.Generic.IList`1"/> item at the specified index.
			/// </summary>
			/// <param name="index">The zero-based index of the item to remove.
			///                 </param><exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.
			///                 </exception><exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.IList`1"/> is read-only.
			///                 </exception>
			public void RemoveAt(int index)
			{
				pages.RemoveAt(index);
			}
			/// <summary>
			/// Gets or sets the element at the specified index.
			/// </summary>
			/// <returns>
			/// The element at the specified index.
			/// </returns>
			/// <param name="index">The zero-based index of the element to get or set.
			///                 </param><exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.
			///                 </exception><exception cref="T:System.NotSupportedException">The property is set and the <see cref="T:System.Collections.Generic.IList`1"/> is read-only.
			///                 </exception>
			public Page this[int index]
			{
				get { return (Page) pages[index]; }
				set { pages[index] = value; }
			}
			/// <summary>
			/// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"/>.
			/// </summary>
			/// <param name="page">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"/>.
			///                 </param><exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
			///                 </exception>
			public void Add(Page page)
			{
				pages.Add(page);
			}

			/// <summary>
			/// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
			/// </summary>
			/// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
			///                 </exception>
			public void Clear()
			{
				pages.Clear();
			}

			/// <summary>
			/// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"/> contains a specific value.
			/// </summary>
			/// <returns>
			/// true if item is found in the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false.
			/// </returns>
			/// <param name="page">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
			///                 </param>
			public bool Contains(Page page)
			{
				return pages.Contains(page);
			}

			/// <summary>
			/// Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1"/> to an <see cref="T:System.Array"/>, starting at a particular <see cref="T:System.Array"/> index.
			/// </summary>
			/// <param name="array">The one-dimensional <see cref="T:System.Array"/> that is the destination of the elements copied from <see cref="T:System.Collections.Generic.ICollection`1"/>. The <see cref="T:System.Array"/> must have zero-based indexing.
			///                 </param><param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.
			///                 </param><exception cref="T:System.ArgumentNullException"><paramref name="array"/> is null.
			///                 </exception><exception cref="T:System.ArgumentOutOfRangeException"><paramref name="arrayIndex"/> is less than 0.
			///                 </exception><exception cref="T:System.ArgumentException"><paramref name="array"/> is multidimensional.
			///                 -or-
			///                 <paramref name="arrayIndex"/> is equal to or greater than the length of <paramref name="array"/>.
			///                 -or-
			///                 The number of elements in the source <see cref="T:System.Collections.Generic.ICollection`1"/> is greater than the available space from <paramref name="arrayIndex"/> to the end of the destination <paramref name="array"/>.
			///                 -or-
			///                 Type <paramref name="Page"/> cannot be cast automatically to the type of the destination <paramref name="array"/>.
			///                 </exception>
			public void CopyTo(Page[] array, int arrayIndex)
			{
				pages.CopyTo(array, arrayIndex);
			}

			/// <summary>
			/// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
			/// </summary>
			/// <returns>
			/// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
			/// </returns>
			public int Count
			{
				get { return pages.Count; }
			}

			/// <summary>
			/// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
			/// </summary>
			/// <returns>
			/// true if the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only; otherwise, false.
			/// </returns>
			public bool IsReadOnly
			{
				get { return pages.IsReadOnly; }
			}

			/// <summary>
			/// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
			/// </summary>
			/// <returns>
			/// true if item was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false. This method also returns false if item is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"/>.
			/// </returns>
			/// <param name="page">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
			///                 </param><exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
			///                 </exception>
			public  bool Remove(Page page)
			{
				// Returns false instead of throwing when the page is not in the collection.
				if(pages.Contains(page))
				{
					pages.Remove(page);
					return true;
				}
				else
				{
					return false;
				}
			}

			#endregion
		}

		/// <summary>
		/// Describes the template types
		/// </summary>
		[Flags]
		public enum TemplateType
		{
			/// <summary>
			/// Defines a user editable output template
			/// </summary>
			UserDefined = 0,
			/// <summary>
			/// Defines a readonly template made by the factory
			/// </summary>
			Global = 1,
			/// <summary>
			/// Defines a special user editable output template made by default or that user may restored 
			/// them from existing ones, but can not be deleted
			/// </summary>
			Special = 2
		}
		#endregion

		#region Fields
		/// <summary>
		/// The collection of Pages in this Template.
		/// </summary>
		private readonly PageCollection pages;
		private string name;
		private Guid id;
		private TemplateType templateType;
		private Bitmap icon;
		private bool readOnly;
		#endregion

		#region Properties

		[Browsable(false)]
		[XmlIgnore]
		public bool IsDirty
		{
			// The template counts as dirty as soon as any element on any page is marked dirty;
			// page and template fields themselves are not tracked.
			get { return HasSettingsChanged(); }
		}
		
		public bool Readonly
		{
			get { return readOnly; }
			set { readOnly = value; }
		}

		/// <summary>
		/// Name of the template.
		/// </summary>
		[XmlAttribute( "Name" )]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Gets the Pages of this Template.
		/// </summary>
		[XmlArray( "Pages" )]
		[XmlArrayItem( "Page", typeof( Page ) )]
		[Browsable( false )]
		public PageCollection Pages
		{
			get { return pages; }
		}

		[Browsable( false )]
		[XmlIgnore]
		public bool HasPages
		{
			get
			{
				return ( pages.Count > 0 );
			}
		}

		/// <summary>
		/// Unique identifier.
		/// </summary>
		[XmlAttribute( "Id" )]
		public Guid Id
		{
			get { return id; }
			set { id = value; }
		}

		/// <summary>
		/// Type of template.
		/// </summary>
		[XmlAttribute( "Type" )]
		public TemplateType Type
		{
			get { return templateType; }
			set { templateType = value; }
		}

		[Browsable( false )]
		[XmlIgnore]
		public Bitmap Icon
		{
			get { return icon; }
			set { icon = value; }
		}
		#endregion

		/// <summary> 
		/// Constructor.
		/// </summary>
		public Template( )
		{
			this.pages = new PageCollection( );
			this.name = string.Empty;
			Id = Guid.NewGuid( );
			this.templateType = TemplateType.UserDefined;
			readOnly = false;
		}

		#region Methods

		/// <summary>
		/// Make a thumbnail for this template.
		/// </summary>
		public virtual void GetThumb( )
		{
			if ( HasPages )
			{
				Page p = Pages[ 0 ];
				// Every element is brought to the front in its current order, both before and
				// after drawing, so the z-order is kept.
				foreach ( PageElement pe in TemplateManager.GetControls( p ) )
				{
					pe.BringToFront( );
				}

				double currentZoom = p.Zoom;
				bool currentMargin = p.ShowMargins;
				// The thumbnail is drawn at half zoom without margins; zoom and margins are put
				// back afterwards.
				p.Zoom = 0.5;
				p.ShowMargins = false;

				//Alguns Scanners deixam o form sem cor
				ZenveNo.UI.GradientForm father = ( ZenveNo.UI.GradientForm ) p.FindForm( );
				if ( father != null )
				{
					father.BackColor1 = Color.White;
					father.BackColor2 = Color.White;
				}

				using ( Bitmap pageImage = new Bitmap( p.Width, p.Height ) )
				{
					p.DrawToBitmap( pageImage, p.ClientRectangle );
					// Generate the thumbnail.
					using ( Bitmap _icon = new Bitmap( p.Width / 5, p.Height / 5 ) )
					{
						using ( Graphics g = Graphics.FromImage( _icon ) )
						{
							g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
							g.DrawImage( pageImage, new Rectangle( 0, 0, _icon.Width, _icon.Height ), new Rectangle( 0, 0, pageImage.Width, pageImage.Height ), GraphicsUnit.Pixel );
						}
						// A clone is kept because _icon is disposed when the using block ends.
						icon = ( Bitmap ) _icon.Clone( );
					}
					foreach ( PageElement pe in TemplateManager.GetControls( p ) )
					{
						pe.BringToFront( );
					}
					p.Zoom = currentZoom;
					p.ShowMargins = currentMargin;
				}
			}
		}

		/// <summary>
		/// Saves the template into the common settings.
		/// </summary>
		/// <returns>
		/// True if the template was saved, false otherwise.
		/// </returns>
		public bool Save( )
		{
			if ( !HasPages )
				return false;

			// The thumbnail is made before the zoom is reset, so it shows the layout at half zoom.
			GetThumb( );

			foreach ( Page page in pages )
				page.Zoom = 1.0;

			TemplateManager.SaveTemplate( this );

			// The dirty flags are reset only after the save call returns; if it throws, the
			// template stays dirty.
			ResetDirtyFlag( );

			return true;
		}

		/// <summary>
		/// Loads the template based on the "templateId" provided.
		/// </summary>
		/// <param name="templateId">
		/// Template Id to load.
		/// </param>
		public void Load(PageElementFactory factory, string templateId )
		{
			XmlElement templateElement = TemplateManager.LoadTemplate( templateId );

			// Missing or malformed attributes throw here, from the Guid or XmlConvert parsing, and
			// some fields may already be changed by then.
			id = new Guid( templateElement.GetAttribute( "Id" ) );
			name = templateElement.GetAttribute( "Name" );
			templateType = (TemplateType) XmlConvert.ToInt32(templateElement.GetAttribute("Type"));
			icon = Convert.ToBitmap( XmlHelper.ReadValue( templateElement, "Image", "" ) );
			readOnly = XmlConvert.ToBoolean( templateElement.GetAttribute( "Readonly" ) );

			// Loading replaces all existing pages, while the template fields above are overwritten
			// in place.
			pages.Clear( );

			XmlNodeList pageLst = XmlHelper.SelectNodes( templateElement, "Pages/Page" );
			foreach ( XmlElement pageElement in pageLst )
			{
				Page page = new Page( );
				// The page is added before its properties are filled in.
				pages.Add( page );
				page.Name = pageElement.GetAttribute( "Name" );
				page.Zoom = XmlConvert.ToDouble( pageElement.GetAttribute( "Zoom" ) );

				float width = XmlConvert.ToSingle( pageElement.GetAttribute( "Width" ) );
				float height = XmlConvert.ToSingle( pageElement.GetAttribute( "Height" ) );
				page.SizeInDip = new SizeF( width, height );

				// Every page needs a Margin element; if it is missing, reading its attributes
				// throws NullReferenceException.
				XmlElement paperMargin = XmlHelper.SelectSingleNode( pageElement, "Margin" );
				var padding = new System.Windows.Forms.Padding(
					XmlConvert.ToInt32( paperMargin.GetAttribute( "Left" ) ),
					XmlConvert.ToInt32( paperMargin.GetAttribute( "Top" ) ),
					XmlConvert.ToInt32( paperMargin.GetAttribute( "Right" ) ),
					XmlConvert.ToInt32( paperMargin.GetAttribute( "Bottom" ) )
				);

				page.PaperMargin = padding;

				XmlNodeList controlLst = XmlHelper.SelectNodes( pageElement, "PageElements/PageElement" );
				foreach ( XmlElement componentElement in controlLst )
				{
					PageElement pe = new PageElement();
					// The element is added to the container before it is sized and placed.
					page.DesignContainer.Controls.Add(pe);
					pe.Name = componentElement.GetAttribute("Name");
					int w = XmlConvert.ToInt32(componentElement.GetAttribute("Width"));
					int h = XmlConvert.ToInt32(componentElement.GetAttribute("Height"));
					pe.Size = new Size(w, h);
					int x = XmlConvert.ToInt32(componentElement.GetAttribute("X"));
					int y = XmlConvert.ToInt32(componentElement.GetAttribute("Y"));
					pe.Location = new Point(x, y);
					pe.Locked = XmlConvert.ToBoolean(componentElement.GetAttribute("Locked"));

					// When the factory cannot create the print type, the element stays on the page
					// with no Element; printing later skips such elements.
					pe.Element = factory.CreateElement(componentElement.GetAttribute("PrintType"), false);

					if (pe.Element != null)
					{
						// The print type is looked up by name, so a name that is not stored there
						// cannot be resolved.
						pe.Element.PrintType = pe.Element.GetPrintTypes[componentElement.GetAttribute("PrintTypename")];
						pe.Element.PrintSettings = XmlHelper.ReadValue(componentElement, "Settings", "");
					}
				}
			}
		}

		private void ResetDirtyFlag()
		{
			foreach (Page page in Pages)
				foreach (PageElement pe in TemplateManager.GetControls(page))
					pe.IsDirty = false;
		}

		private bool HasSettingsChanged()
		{
			foreach (Page page in Pages)
				foreach (PageElement pe in TemplateManager.GetControls(page))
					if (pe.IsDirty)
						return true;
			return false;
		}
		#endregion
	}

	/// <summary>
	/// List of arbitrary templates - both global and user templates
	/// </summary>
	/// <remarks>
	/// We derive from a List for ease of use and easy XML serialization.
	/// </remarks>
	[Serializable]
	internal class TemplateCollection : IList<Template>
	{
		/// <summary>
		/// Collection containing two kind of templates: global and user templates.
		/// </summary>
		private ArrayList templates;

		/// <summary>
		/// Create an empty Template Collection.
		/// </summary>
		public TemplateCollection()
		{
			templates = new ArrayList();
		}

		/// <summary>
		/// Create a Template Collection initialized with the provided List.
		/// </summary>
		/// <param name="initializingTemplates">
		/// The template list to initialize with.
		/// </param>
		public TemplateCollection(Template[] initializingTemplates)
			: this()
		{
			templates.AddRange(initializingTemplates);
		}

		/// <param name="c"></param>
		public virtual void AddRange(ICollection c)
		{
			templates.AddRange(c);
		}

		#region IEnumerable

		///<summary>
		///Returns an enumerator that can iterate through the collection.
		///</summary>
		///
		///<returns>
		///A <see cref="T:System.Collections.IEnumerator"></see> that can be used to iterate through the collection.
		///</returns>
		///<filterpriority>2</filterpriority>
		public IEnumerator<Template> GetEnumerator()
		{
			foreach (Template template in templates)
				yield return template;
		}

		//Disable csharp compiler warning #0108: hide inherited member.
#pragma warning disable 0108

		/// <summary>
		/// Enumerate the Templates
		/// </summary>
		/// <returns></returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return templates.GetEnumerator();
		}

#pragma warning restore 0108 //Restore csharp compiler warning #0108: hide inherited member.

		#endregion


		#region IList<Template> Members
		/// <summary>
		/// Retrieves the index of a specified item in the collection.
		/// </summary>
		/// <param name="template">The item to locate in the collection.</param>
		/// <returns>
		/// The index of item if found in the collection; otherwise, -1.
		/// </returns>
		public int IndexOf(Template template)
		{
			return templates.IndexOf(template);
		}

		/// <summary>
		/// Inserts an item to the <see cref="T:System.Collections.Generic.IList`1"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which item should be inserted.
		///                 </param><param name="template">The object to insert into the <see cref="T:System.Collections.Generic.IList`1"/>.
		///                 </param><exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.
		///                 </exception><exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.IList`1"/> is read-only.
		///                 </exception>
		public void Insert(int index, Template template)
		{
			templates.Insert(index, template);
		}

		/// <summary>
		/// Removes the <see cref="T:System.Collections.Generic.IList`1"/> item at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the item to remove.
		///                 </param><exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.
		///                 </exception><exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.IList`1"/> is read-only.
		///                 </exception>
		public void RemoveAt(int index)
		{
			templates.RemoveAt(index);
		}
		/// <summary>
		/// Gets or sets the element at the specified index.
		/// </summary>
		/// <returns>
		/// The element at the specified index.
		/// </returns>
		/// <param name="index">The zero-based index of the element to get or set.
		///                 </param><exception cref="T:System.ArgumentOutOfRangeException"><paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"/>.
		///                 </exception><exception cref="T:System.NotSupportedException">The property is set and the <see cref="T:System.Collections.Generic.IList`1"/> is read-only.
		///                 </exception>
		public Template this[int index]
		{
			get { return (Template)templates[index]; }
			set { templates[index] = value; }
		}
		/// <summary>
		/// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"/>.
		/// </summary>
		/// <param name="template">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"/>.
		///                 </param><exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
		///                 </exception>
		public void Add(Template template)
		{
			templates.Add(template);
		}

		/// <summary>
		/// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
		/// </summary>
		/// <exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
		///                 </exception>
		public void Clear()
		{
			templates.Clear();
		}

		/// <summary>
		/// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"/> contains a specific value.
		/// </summary>
		/// <returns>
		/// true if item is found in the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false.
		/// </returns>
		/// <param name="template">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
		///                 </param>
		public bool Contains(Template template)
		{
			return templates.Contains(template);
		}

		/// <summary>
		/// Copies the elements of the <see cref="T:System.Collections.Generic.ICollection`1"/> to an <see cref="T:System.Array"/>, starting at a particular <see cref="T:System.Array"/> index.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="T:System.Array"/> that is the destination of the elements copied from <see cref="T:System.Collections.Generic.ICollection`1"/>. The <see cref="T:System.Array"/> must have zero-based indexing.
		///                 </param><param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying begins.
		///                 </param><exception cref="T:System.ArgumentNullException"><paramref name="array"/> is null.
		///                 </exception><exception cref="T:System.ArgumentOutOfRangeException"><paramref name="arrayIndex"/> is less than 0.
		///                 </exception><exception cref="T:System.ArgumentException"><paramref name="array"/> is multidimensional.
		///                 -or-
		///                 <paramref name="arrayIndex"/> is equal to or greater than the length of <paramref name="array"/>.
		///                 -or-
		///                 The number of elements in the source <see cref="T:System.Collections.Generic.ICollection`1"/> is greater than the available space from <paramref name="arrayIndex"/> to the end of the destination <paramref name="array"/>.
		///                 -or-
		///                 Type <paramref name="Template"/> cannot be cast automatically to the type of the destination <paramref name="array"/>.
		///                 </exception>
		public void CopyTo(Template[] array, int arrayIndex)
		{
			templates.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
		/// </summary>
		/// <returns>
		/// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"/>.
		/// </returns>
		public int Count
		{
			get { return templates.Count; }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
		/// </summary>
		/// <returns>
		/// true if the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only; otherwise, false.
		/// </returns>
		public bool IsReadOnly
		{
			get { return templates.IsReadOnly; }
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
		/// </summary>
		/// <returns>
		/// true if item was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"/>; otherwise, false. This method also returns false if item is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"/>.
		/// </returns>
		/// <param name="template">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"/>.
		///                 </param><exception cref="T:System.NotSupportedException">The <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only.
		///                 </exception>
		public bool Remove(Template template)
		{
			// Returns false instead of throwing when the template is not in the collection.
			if (templates.Contains(template))
			{
				templates.Remove(template);
				return true;
			}
			else
			{
				return false;
			}
		}

		#endregion
	}
}
