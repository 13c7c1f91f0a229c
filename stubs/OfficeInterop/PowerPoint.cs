// Stand-in for the PowerPoint primary interop assembly (Microsoft.Office.Interop.PowerPoint and the
// MsoTriState enum of office.dll, Microsoft.Office.Core): PowerPoint itself is a Windows host program
// these machines lack. Only the members 005_WinPowerPointControl calls: an in-process application
// whose presentations are read from real files, written back by Save/SaveAs and printed by PrintOut
// (to a file, or to the system spooler through lp); it has no window and no slide editing.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// This enum has no msoCTrue (1) or msoTriStateToggle (-3), which office.dll's MsoTriState has.
    /// </summary>
    public enum MsoTriState { msoTriStateMixed = -2, msoTrue = -1, msoFalse = 0 }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    using Microsoft.Office.Core;

    public enum PpSaveAsFileType { ppSaveAsDefault = 11 }

    public delegate void PresentationEventHandler(Presentation Pres);
    public delegate void PresentationCancelEventHandler(Presentation Pres, ref bool Cancel);

    public class ApplicationClass
    {
        internal readonly List<Presentation> open = new List<Presentation>();
        private bool quit;

        public event PresentationEventHandler PresentationOpen;
        public event PresentationCancelEventHandler PresentationBeforeSave;
        public event PresentationCancelEventHandler PresentationBeforeClose;

        public ApplicationClass()
        {
            Presentations = new Presentations(this);
            AddIns = new AddIns();
        }

        public Presentations Presentations { get; }
        public AddIns AddIns { get; }

        public Presentation ActivePresentation
        {
            get
            {
                Check();
                if (open.Count == 0) throw new InvalidOperationException("No presentation is open.");
                return open[open.Count - 1];
            }
        }

        public void Activate() { Check(); }

        public void Quit()
        {
            foreach (Presentation p in open.ToArray()) p.closed = true;
            open.Clear();
            quit = true;
        }

        internal void Check()
        {
            if (quit) throw new InvalidOperationException("The application has quit.");
        }

        internal void Opened(Presentation p)
        {
            open.Add(p);
            PresentationOpen?.Invoke(p);
        }

        internal bool Veto(PresentationCancelEventHandler handler, Presentation p)
        {
            bool cancel = false;
            handler?.Invoke(p, ref cancel);
            return cancel;
        }

        internal bool BeforeSave(Presentation p) => Veto(PresentationBeforeSave, p);
        internal bool BeforeClose(Presentation p) => Veto(PresentationBeforeClose, p);
    }

    public class Presentations
    {
        private readonly ApplicationClass app;
        internal Presentations(ApplicationClass app) { this.app = app; }

        /// <summary>
        /// Untitled and WithWindow are ignored and no window ever opens, whereas in PowerPoint
        /// WithWindow decides whether one does.
        /// </summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            app.Check();
            string full = Path.GetFullPath(FileName);
            Presentation p = new Presentation(app, File.ReadAllBytes(full), full, ReadOnly == MsoTriState.msoTrue);
            app.Opened(p);
            return p;
        }
    }

    public class Presentation
    {
        private readonly ApplicationClass app;
        private readonly byte[] content;
        private readonly bool readOnly;
        internal bool closed, closing;

        internal Presentation(ApplicationClass app, byte[] content, string fullName, bool readOnly)
        {
            this.app = app;
            this.content = content;
            this.FullName = fullName;
            this.readOnly = readOnly;
        }

        internal string FullName { get; private set; }

        public void Save()
        {
            if (readOnly) throw new IOException(FullName + " is open read-only.");
            Write(FullName);
        }

        /// <summary>
        /// FileFormat and EmbedTrueTypeFonts are ignored, and the file's original bytes are written
        /// whatever format is asked for; PowerPoint converts to that format.
        /// </summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
        {
            if (Write(Path.GetFullPath(FileName))) FullName = Path.GetFullPath(FileName);
        }

        private bool Write(string file)
        {
            Check();
            if (app.BeforeSave(this)) return false;
            File.WriteAllBytes(file, content);
            return true;
        }

        /// <summary>
        /// From, To and Collate are ignored, and PrintToFile receives the presentation's own bytes
        /// rather than the printer output PowerPoint writes there.
        /// </summary>
        public void PrintOut(int From, int To, string PrintToFile, int Copies, MsoTriState Collate)
        {
            Check();
            if (!string.IsNullOrEmpty(PrintToFile))
            {
                File.WriteAllBytes(PrintToFile, content);
                return;
            }
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, content);
            Process.Start(new ProcessStartInfo("lp", "-n " + Math.Max(Copies, 1) + " \"" + file + "\"") { UseShellExecute = false }).WaitForExit();
            File.Delete(file);
        }

        // A Close called again while the close runs (a BeforeClose handler closing it itself) has nothing more to do.
        public void Close()
        {
            if (closing) return;
            Check();
            closing = true;
            try
            {
                if (app.BeforeClose(this)) return;
                closed = true;
                app.open.Remove(this);
            }
            finally { closing = false; }
        }

        private void Check()
        {
            app.Check();
            if (closed) throw new InvalidOperationException("The presentation is closed.");
        }
    }

    public class AddIns
    {
        public AddIn Add(string FileName)
        {
            if (!File.Exists(FileName)) throw new FileNotFoundException(FileName);
            return new AddIn();
        }
    }

    public class AddIn
    {
        /// <summary>
        /// Setting Loaded only stores the value here; PowerPoint loads or unloads the add-in.
        /// </summary>
        public MsoTriState Loaded { get; set; }
    }
}
