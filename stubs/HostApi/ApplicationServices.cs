// Stand-in for the CAD host's application services (documents, locks, command queue).
// It only holds the state that the plug-in reads and records what the plug-in sends.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get { return Core.Application.DocumentManager; } }
    }

    public delegate void DocumentDestroyedEventHandler(object sender, DocumentDestroyedEventArgs e);

    public class DocumentDestroyedEventArgs : EventArgs
    {
    }

    public class DocumentCollection
    {
        private readonly List<Document> m_documents = new List<Document>();

        public event DocumentDestroyedEventHandler DocumentDestroyed;

        public Document MdiActiveDocument { get { return m_documents.Count > 0 ? m_documents[m_documents.Count - 1] : null; } }

        public int Count { get { return m_documents.Count; } }

        /// <summary>Opens a document; the last one opened is the active one.</summary>
        public void Add(Document doc)
        {
            m_documents.Add(doc);
        }

        /// <summary>Closes a document: the host raises DocumentDestroyed before it goes.</summary>
        public void Close(Document doc)
        {
            DocumentDestroyed?.Invoke(this, new DocumentDestroyedEventArgs());
            m_documents.Remove(doc);
        }
    }

    public class Document
    {
        /// <summary>Every string sent to the command line, in order.</summary>
        public List<string> SentStrings { get; } = new List<string>();

        public DocumentLock LockDocument()
        {
            return new DocumentLock();
        }

        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            SentStrings.Add(command);
        }
    }

    public class DocumentLock : IDisposable
    {
        public void Dispose()
        {
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    // The plug-in imports this namespace; it uses nothing from it.
    internal static class NamespacePlaceholder
    {
    }
}

namespace Autodesk.AutoCAD.Colors
{
    public class Color
    {
        private Color(byte red, byte green, byte blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }

        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }

        public static Color FromRgb(byte red, byte green, byte blue)
        {
            return new Color(red, green, blue);
        }
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>What the host loads from a plug-in assembly.</summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    /// <summary>Marks a method as a command the host's command line runs by name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
        {
            GlobalName = globalName;
        }

        public string GlobalName { get; }
    }
}
