// Stand-in for the Telerik grid and drag-and-drop controls: RadGridView with its rows and in-place cell
// edit, GridViewRow, and RadDragAndDropManager with its event types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using Telerik.Windows.Controls.GridView;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class RadGridView : FrameworkElement
    {
        private readonly Dictionary<object, string> errors = new Dictionary<object, string>();

        public object ItemsSource { get; set; }

        public Style RowStyle { get; set; }

        /// <summary>
        /// A row for each item, styled by RowStyle.
        /// </summary>
        internal List<GridViewRow> Rows
        {
            get
            {
                var rows = ((IEnumerable)this.ItemsSource ?? new object[0]).Cast<object>().Select(item => new GridViewRow { Item = item }).ToList();
                if (this.RowStyle != null)
                {
                    rows.ForEach(this.RowStyle.Apply);
                }
                return rows;
            }
        }

        /// <summary>
        /// The cells of an item, a column for each of its type's own public properties, and the cell's error.
        /// </summary>
        internal string RowText(object item)
        {
            string error;
            return string.Join(", ", item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => p.Name + "=" + p.GetValue(item, null)))
                + (this.errors.TryGetValue(item, out error) ? "  ! " + error : "");
        }

        /// <summary>
        /// Edits a cell through the property's setter; a value the entity's validation refuses is not
        /// kept and becomes the cell's error.
        /// </summary>
        internal void Edit(int row, string column, string value)
        {
            object item = this.Rows[row].Item;
            PropertyInfo property = item.GetType().GetProperty(column);
            try
            {
                property.SetValue(item, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture), null);
                this.errors.Remove(item);
            }
            catch (TargetInvocationException e) when (e.InnerException is ValidationException)
            {
                this.errors[item] = e.InnerException.Message;
            }
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : FrameworkElement
    {
        public object Item { get; internal set; }
    }
}

namespace Telerik.Windows.Controls.DragDrop
{
    public enum DragStatus
    {
        DragCancel,
        DragComplete,
        DropComplete
    }

    public sealed class DragDropOptions
    {
        public DragStatus Status { get; internal set; }

        public object Payload { get; internal set; }

        public FrameworkElement Source { get; internal set; }

        public FrameworkElement Destination { get; internal set; }
    }

    public sealed class DragDropEventArgs : EventArgs
    {
        public DragDropOptions Options { get; internal set; }
    }

    public static class RadDragAndDropManager
    {
        public static void SetAllowDrag(DependencyObject element, bool value)
        {
            element.Values["AllowDrag"] = value;
        }

        public static void SetAllowDrop(DependencyObject element, bool value)
        {
            element.Values["AllowDrop"] = value;
        }

        public static void AddDragInfoHandler(DependencyObject element, EventHandler<DragDropEventArgs> handler)
        {
            element.Values["DragInfo"] = Delegate.Combine(element.Get<Delegate>("DragInfo"), handler);
        }

        public static void AddDropInfoHandler(DependencyObject element, EventHandler<DragDropEventArgs> handler)
        {
            element.Values["DropInfo"] = Delegate.Combine(element.Get<Delegate>("DropInfo"), handler);
        }

        /// <summary>
        /// A draggable row dropped on an element that allows drops: that element gets DropComplete, then
        /// the source grid DragComplete. Dropped anywhere else: the source grid gets DragCancel only.
        /// </summary>
        internal static void Drag(RadGridView source, GridViewRow row, FrameworkElement destination)
        {
            if (!row.Get<bool>("AllowDrag"))
            {
                return;
            }
            var options = new DragDropOptions { Payload = row.Item, Source = row, Destination = destination, Status = DragStatus.DragCancel };
            if (destination != null && destination.Get<bool>("AllowDrop"))
            {
                options.Status = DragStatus.DropComplete;
                Raise(destination, "DropInfo", options);
                options.Status = DragStatus.DragComplete;
            }
            Raise(source, "DragInfo", options);
        }

        private static void Raise(FrameworkElement element, string handlers, DragDropOptions options)
        {
            element.Get<EventHandler<DragDropEventArgs>>(handlers)?.Invoke(element, new DragDropEventArgs { Options = options });
        }
    }
}
