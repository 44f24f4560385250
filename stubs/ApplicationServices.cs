// Stand-in for the host program's application services: only the members that the plug-in calls.
// The host has no drawings open here and raises no document events of its own.
using System;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class Document
    {
    }

    public class DocumentCollectionEventArgs : EventArgs
    {
        public DocumentCollectionEventArgs(Document document)
        {
            this.Document = document;
        }

        public Document Document { get; }
    }

    public class DocumentCollection
    {
        public int Count { get; }

        public Document MdiActiveDocument { get; }

        public event EventHandler<DocumentCollectionEventArgs> DocumentActivated;

        public event EventHandler<DocumentCollectionEventArgs> DocumentToBeDestroyed;
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static event EventHandler Idle;

        /// <summary>
        /// The host raises Idle when it has nothing left to do; a program that plays the host calls this.
        /// </summary>
        public static void RaiseIdle()
        {
            Idle?.Invoke(null, EventArgs.Empty);
        }
    }
}
