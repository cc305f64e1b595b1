/*
 * Common base for chart elements: registers each instance with AutoDispose and keeps the parent
 * chart, the coordinate system and a uiChanged flag that gates rebuilding. CheckUpdateUi runs the
 * abstract UpdateUi only when the flag is set or the drawing rectangle has changed. Render then
 * draws the result. Owned resources are kept in a disposables list, so one Dispose releases all of
 * them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenveNo.Logic.Tools;

namespace ZenveNo.IaGraph
{
    public abstract class GuiElement : IDisposable
    {
        /// <summary>
        /// Objects released together when the element is disposed; filled through AddDisposable and
        /// CreateNewDisposable.
        /// </summary>
        private List<IDisposable> disposables = new List<IDisposable>();
        private bool isDisposed = false;

        /// <summary>
        /// Handle returned by AutoDispose.Add, needed to unregister in DoDispose.
        /// </summary>
        private readonly int autoDisposeId;

        // So we can draw color or something else.
        protected internal Color color = Color.Black;

        // True if we want to show or not this curve.
        protected bool hidden = false;
        // Non updated ui elements.
        protected internal bool uiChanged = true;

        protected internal Chart parent;
        // Reference coordinate system.
        protected internal CoordinateSystem coordinateSystem;

        protected internal Rectangle coordRect;

        internal GuiElement(Chart parent)
        {
            autoDisposeId = AutoDispose.Add(this);

            this.parent = parent;
            // This is a virtual call, so a subclass override runs before the subclass constructor
            // body has set its own fields.
            UpdateParent(parent);
        }

        internal abstract void UpdateUi(IDrawingStrategy drawingStrategy);
        internal abstract void Render(IDrawingStrategy drawingStrategy);

        internal virtual void CheckUpdateUi(IDrawingStrategy drawingStrategy)
        {
            Rectangle newRect = drawingStrategy.CoordinateRectangle;
            // A changed coordinate rectangle forces a rebuild even when nothing was flagged.
            if (coordRect != newRect || uiChanged)
            {
                coordRect = newRect;
                UpdateUi(drawingStrategy);
            }
            // Cleared after UpdateUi, so any flag raised during the update itself is lost.
            uiChanged = false;
        }

        // We want to hide or show the element.
        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; }
        }

        // Parent of the curve.
        public Chart Parent
        {
            get { return parent; }
        }

        /// <summary>
        /// Signaling that something changed.
        /// </summary>
        internal bool UiChanged
        {
            set
            {
                // Only raises the flag; false is ignored, so a caller cannot cancel a pending
                // rebuild.
                if (value)
                    uiChanged = value;
            }
        }

        internal virtual void DrawingStrategyUpdated()
        {

        }

        /// <summary>
        /// Something is changed in some new parent.
        /// </summary>
        /// <param name="parent"></param>
        internal virtual void UpdateParent(Chart parent)
        {
            // Update the user interface.
            uiChanged = true;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Repeated calls do nothing; the flag is set only after DoDispose returns, so a
            // DoDispose that throws leaves it unset.
            if (isDisposed)
                return;
            DoDispose();
            isDisposed = true;
        }

        protected virtual void DoDispose()
        {
            AutoDispose.Remove(autoDisposeId);

            foreach (IDisposable obj in disposables)
                if (obj != null)
                    obj.Dispose();
            disposables.Clear();

            parent = null;
        }

        protected void CreateNewDisposable<T>(T newObject, ref T member)
            where T : IDisposable
        {
            // Disposes and untracks the previous member before tracking and storing the new one; a
            // null newObject just clears the member.
            if (member != null)
            {
                disposables.Remove(member);
                member.Dispose();
            }
            if (newObject != null)
            {
                disposables.Add(newObject);
            }

            member = newObject;
        }

        protected void AddDisposable(IDisposable newObject)
        {
            if (newObject != null)
                disposables.Add(newObject);
        }

        protected void RemoveDisposable(IDisposable oldObject)
        {
            if (oldObject != null)
            {
                // Untracks and disposes in one step, so the caller must not use the object
                // afterwards.
                disposables.Remove(oldObject);
                oldObject.Dispose();
            }
        }
        #endregion
    }
}
