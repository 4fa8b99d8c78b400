// Stand-in for the CAD host's windowing API: ribbon items, task dialogs and palette sets.
// It holds state only; a task dialog answers with the button that the host's user
// (the example or a test) has chosen beforehand.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Autodesk.Windows
{
    public class RibbonItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class TaskDialogButton
    {
        public int ButtonId { get; set; }
        public string ButtonText { get; set; }
    }

    public class TaskDialog
    {
        /// <summary>The button id that the host's user picks in the next dialogs shown.</summary>
        public static int UserChoice { get; set; }

        public string Id { get; set; }
        public string MainInstruction { get; set; }
        public List<TaskDialogButton> Buttons { get; } = new List<TaskDialogButton>();

        public static TaskDialog CreateFromFile(Uri file, string id, object owner)
        {
            return new TaskDialog { Id = id };
        }

        public int Show()
        {
            return UserChoice;
        }
    }
}

namespace Autodesk.Windows.ToolPalette
{
    // The plug-in aliases this namespace; it uses nothing from it.
    internal static class NamespacePlaceholder
    {
    }
}

namespace Autodesk.AutoCAD.Windows
{
    [Flags]
    public enum DockSides
    {
        None = 0,
        Left = 0x1000,
        Right = 0x2000,
        Top = 0x4000,
        Bottom = 0x8000
    }

    public class PaletteSet
    {
        private Size m_size = new Size(300, 500);

        public PaletteSet(string name, Guid id)
        {
            Name = name;
        }

        public string Name { get; }
        public DockSides Dock { get; set; }
        public DockSides DockEnabled { get; set; } = DockSides.Left | DockSides.Right | DockSides.Top | DockSides.Bottom;
        public bool Visible { get; set; }
        public bool AutoRollUp { get; set; }
        public bool RolledUp { get; set; }
        public Dictionary<string, System.Windows.UIElement> Palettes { get; } = new Dictionary<string, System.Windows.UIElement>();

        /// <summary>Raised when the host's user resizes the set.</summary>
        public event EventHandler SizeChanged;

        public Size PaletteSize
        {
            get { return m_size; }
            set
            {
                m_size = value;
                SizeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void AddVisual(string name, System.Windows.UIElement control)
        {
            Palettes[name] = control;
        }
    }
}
