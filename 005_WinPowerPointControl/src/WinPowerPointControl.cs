/*
 * Hosts a PowerPoint window inside a WinForms user control and drives it through the PowerPoint
 * interop API. PreActivate creates a PowerPoint application shared by all instances and hooks its
 * before-save, before-close and open events. LoadDocument0 opens a file, records it in a
 * path-keyed dictionary with a host flag, then reparents the PowerPoint frame window into the
 * control and sizes it. The handlers cancel or close anything attempted while deactivateevents is
 * false, so Push, SaveAs, Print, Close and LoadDocument0 set that flag around their own calls.
 * CloseControl quits PowerPoint, kills PowerPoint processes started after construction and empties
 * the working folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using log4net;

using System.Reflection;

using PowerPointMSO = Microsoft.Office.Interop.PowerPoint;


namespace WinPowerPointControl
{
    public class WinPowerPointControl : System.Windows.Forms.UserControl
    {
        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern int FindWindow(string strclassName, string strWindowName);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SetParent(int hWndChild, int hWndNewParent);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetWindowPos(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "MoveWindow")]
        private static extern bool MoveWindow(int hWnd, int X, int Y, int nWidth, int nHeight, bool Repaint);
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "DrawMenuBar")]
        private static extern int DrawMenuBar(int hWnd);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int GetMenuItemCount(int hMenu);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int GetSystemMenu(int hWnd, bool hRevert);

        private const Int32 MF_BYPOSITION = 0x400;
        private const Int32 MF_REMOVE = 0x1000;
        private const Int32 SWP_DRAWFRAME = 0x0020;
        private const Int32 SWP_NOMOVE = 0x0002;
        private const Int32 SWP_NOSIZE = 0x0001;
        private const Int32 SWP_NOZORDER = 0x0004;

        /// <summary>
        /// Removes a menu item or submenu from the specified menu. 
        /// </summary>
        /// <param name="hMenu">A handle to the menu that will be modified.</param>
        /// <param name="nPosition">The menu item to be deleted, as determined by the uFlags parameter.</param>
        /// <param name="wFlags">Controls the interpretation of the uPosition parameter.</param>
        /// <returns>If the function succeeds, the return value is nonzero.
        /// If the function fails, the return value is zero.To get extended error information, 
        /// call GetLastError.</returns>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int RemoveMenu(int hMenu, int nPosition, int wFlags);

        /// <summary>
        /// One logger is shared by the class.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof(WinPowerPointControl));

        /// <summary>
        /// Process name used both for the snapshot taken at construction and for the later search
        /// for processes to kill.
        /// </summary>
        public const string PPTProcessName = "POWERPNT";
        /// <summary>
        /// PowerPoint processes already running when this control was built;
        /// CleanUnhandledAppInstance spares these by Id.
        /// </summary>
        private Process[] originalPPTProcess;
        /// <summary>
        /// When true, exceptions caught by the public operations are shown in a message box;
        /// otherwise they are swallowed silently.
        /// </summary>
        public static bool DEBUG = true;
        /// <summary>
        /// Static, so every instance of the control shares one PowerPoint application; PreActivate
        /// creates it only if it is still null.
        /// </summary>
        public static PowerPointMSO.ApplicationClass powerpoint = null;
        /// <summary>
        /// Presentation opened by the most recent LoadDocument0 call; Close and CloseControl close
        /// this one.
        /// </summary>
        public PowerPointMSO.Presentation presentation;

        /// <summary>
        /// Handle of the embedded PowerPoint frame window, found in LoadDocument0 and moved by
        /// OnResize; also shared across instances.
        /// </summary>
        public static int pptWnd = 0;
        /// <summary>
        /// Opened presentations keyed by file path; the first entry enumerated with IsHost set is
        /// the one Push, Print and getActiveFileName use.
        /// </summary>
        private Dictionary<string, CustomPresentation> openedPresentations;
        private bool canDownload = false;
        /// <summary>
        /// Working folder whose files CloseControl deletes and which Close removes once it is
        /// empty.
        /// </summary>
        private string folder = null;
        private bool needLock = false;
        private bool hasPrint = false;
        private String outLinkId = null;

        public string filename = null;
        /// <summary>
        /// While false, the event handlers cancel saves and closes and shut newly opened
        /// presentations; the control's own operations set it to true so their calls go through.
        /// </summary>
        private bool deactivateevents = false;
        private bool canPush = true;

        private System.ComponentModel.Container components = null;

        public WinPowerPointControl(string folder ,bool canDownload, bool canPush)
        {
            InitializeComponent();
            this.folder = folder;
            this.canDownload = canDownload;
            this.canPush = canPush;
            // The snapshot is taken here, so any PowerPoint started later, including the one
            // PreActivate creates, counts as killable in CleanUnhandledAppInstance.
            originalPPTProcess = Process.GetProcessesByName(PPTProcessName);
            this.openedPresentations = new Dictionary<string, CustomPresentation>();
        }

        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null) 
				{
                    components.Dispose();
				}
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
		{
            this.SuspendLayout();
            // 
            // WinPowerPointControl
            // 
            this.Name = "WinPowerPointControl";
            this.Size = new System.Drawing.Size(440, 336);
            this.Load += new System.EventHandler(this.WinPowerPointControl_Load);
            this.Resize += new System.EventHandler(this.OnResize);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Must run before LoadDocument0, which only opens a file when the shared application
        /// exists. Each call adds another subscription of this control's handlers to the shared
        /// application.
        /// </summary>
        public void PreActivate()
        {
            if (powerpoint == null)
                powerpoint = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
            powerpoint.PresentationBeforeSave += this.OnSave;
            powerpoint.PresentationBeforeClose += this.OnClose;
            powerpoint.PresentationOpen += this.OnOpenDoc;
        }

        /// <summary>
        /// Kills every POWERPNT process whose Id is not in the construction-time snapshot; with an
        /// empty snapshot, all running POWERPNT processes are killed.
        /// </summary>
        private void CleanUnhandledAppInstance()
        {
            Process[] pptProcess = Process.GetProcessesByName(PPTProcessName);
            if (pptProcess == null || pptProcess.Length == 0)
            {
                return;
            }

            List<Process> pptProcessCanClear = null;
            if (originalPPTProcess == null || originalPPTProcess.Length == 0)
            {
                pptProcessCanClear = new List<Process>(pptProcess);
            }
            else
            {
                pptProcessCanClear = new List<Process>();
                // Process objects are compared by Id, because the snapshot and the current list
                // are separate arrays of Process objects.
                foreach (Process process in pptProcess)
                {
                    bool isSame = false;
                    foreach (Process originProcess in originalPPTProcess)
                    {
                        if (originProcess.Id == process.Id)
                        {
                            isSame = true;
                            break;
                        }
                    }
                    if (!isSame)
                    {
                        pptProcessCanClear.Add(process);
                    }
                }
            }

            if (pptProcessCanClear == null && !(pptProcessCanClear.Count > 0))
            {
                return;
            }
            foreach (Process process in pptProcessCanClear)
            {
                process.Kill();
            }
        }

        /// <summary>
        /// The flag is raised so that OnClose lets the presentation close instead of cancelling it.
        /// </summary>
        public void CloseControl()
        {
            try
            {
                this.deactivateevents = true;
                if (this.presentation != null)
                {
                    this.presentation.Close();
                    this.presentation = null;
                }
                if (WinPowerPointControl.powerpoint != null)
                {
                    WinPowerPointControl.powerpoint.Quit();
                    WinPowerPointControl.powerpoint = null;
                }
            }
            catch (Exception e)
            {
                if (WinPowerPointControl.DEBUG)
                {
                    MessageBox.Show("PPT Close Control has problem : " + e.ToString());
                }
            }
            finally
            {
                this.deactivateevents = false;
                this.canDownload = false;
                this.openedPresentations.Clear();
                this.CleanUnhandledAppInstance();
            }

            if (this.folder != null && Directory.Exists(this.folder))
            {
                // Every file in the working folder is deleted one by one. The folder itself is
                // removed only if none of the deletions failed and it holds no subfolder.
                string[] files = Directory.GetFiles(folder);
                bool canDeleteFolder = Directory.GetDirectories(folder).Length == 0;
                if (files != null)
                {
                    foreach (string file in files)
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch
                        {
                            canDeleteFolder = false;
                        }
                    }

                    if (canDeleteFolder)
                    {
                        Directory.Delete(folder);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the first host presentation found and returns true; returns false when there is no
        /// host entry or Save throws.
        /// </summary>
        public bool Push()
        {
            deactivateevents = true;
            bool result = false;
            try
            {
                CustomPresentation pro = null;

                String t_opendFileName = null;
                foreach (String t_openFilename in this.openedPresentations.Keys)
                {
                    if (this.openedPresentations[t_openFilename].IsHost)
                    {
                        pro = this.openedPresentations[t_openFilename];
                        t_opendFileName = t_openFilename;
                        break;
                    }
                }

                if (pro != null)
                {
                    bool t_savedCanDownload = this.canDownload;
                    // canDownload is set to true only for the duration of the save and then set
                    // back to its earlier value.
                    this.canDownload = true;
                    pro.GetPresentation.Save();
                    // result becomes true only once Save has returned.
                    result = true;
                    this.canDownload = t_savedCanDownload;
                }
            }
            catch (Exception e)
            {
                if (WinPowerPointControl.DEBUG)
                {
                    MessageBox.Show("Saveas PPT has Error : " + e.ToString());
                }
            }
            deactivateevents = false;
            return result;
        }

        /// <summary>
        /// Works on PowerPoint's active presentation, not the dictionary. A target path equal to
        /// the loaded filename gets a plain Save; any other path gets SaveAs in the default format.
        /// </summary>
        public void SaveAs(string fileName)
        {
            this.deactivateevents = true;
            try
            {
                bool t_same = string.Equals(this.filename, fileName);
                if (t_same)
                {
                    WinPowerPointControl.powerpoint.ActivePresentation.Save();
                }
                else
                {
                    WinPowerPointControl.powerpoint.ActivePresentation.SaveAs(fileName, PowerPointMSO.PpSaveAsFileType.ppSaveAsDefault, Microsoft.Office.Core.MsoTriState.msoTriStateMixed);
                }
            }
            catch (Exception e)
            {
                if (WinPowerPointControl.DEBUG)
                {
                    MessageBox.Show("Saveas PPT has Error : " + e.ToString());
                }
            }
            this.deactivateevents = false;
        }

        /// <summary>
        /// When outLinkId is set and hasPrint is false, the method returns without printing. In
        /// every other case the flag is raised and the first host presentation, if any, is printed.
        /// </summary>
        public void Print()
        {
            if (this.outLinkId != null)
            {
                if (this.hasPrint)
                {
                    this.deactivateevents = true;
                }
                else
                {
                    deactivateevents = false;
                    return;
                }
            }
            else
            {
                this.deactivateevents = true;
            }
            try
            {
                CustomPresentation pro = null;

                String t_opendFileName = null;
                foreach (String t_openFilename in this.openedPresentations.Keys)
                {
                    if (this.openedPresentations[t_openFilename].IsHost)
                    {
                        pro = this.openedPresentations[t_openFilename];
                        t_opendFileName = t_openFilename;
                        break;
                    }
                }
                if (pro != null)
                {
                    bool t_savedCanDownload = this.canDownload;
                    this.canDownload = true;
                    pro.GetPresentation.PrintOut(-1, -1, "", 0, (Microsoft.Office.Core.MsoTriState)(-99));
                    this.canDownload = t_savedCanDownload;
                }
            }
            catch (Exception e)
            {
                if (WinPowerPointControl.DEBUG)
                {
                    MessageBox.Show("Print PPT has Error : " + e.ToString());
                }
            }
            deactivateevents = false;
        }

        /// <summary>
        /// Only the most recently loaded file is closed, removed from the dictionary and deleted
        /// from disk; the working folder is then removed if nothing is left in it.
        /// </summary>
        public void Close()
        {
            this.deactivateevents = true;

            try
            {
                if (this.presentation != null)
                {
                    this.presentation.Close();
                    this.presentation = null;
                }
            }
            catch { }
            this.deactivateevents = false;
            this.openedPresentations.Remove(this.filename);
            if (File.Exists(this.filename))
            {
                File.Delete(this.filename);
            }
            String[] files = Directory.GetFileSystemEntries(this.folder);
            if ((files != null) && (files.Length == 0))
            {
                Directory.Delete(this.folder);
            }
        }

        /// <summary>
        /// Cancels any save started while the flag is false, such as one the user starts from
        /// PowerPoint's own UI; the control's save calls raise the flag first.
        /// </summary>
        private void OnSave(PowerPointMSO.Presentation Pres, ref bool Cancel)
        { 
            if(!deactivateevents)
            {
                Cancel = true;
            }
            else
            {
                Cancel = false;
            }
        }

        /// <summary>
        /// A close attempted while the flag is false is cancelled. With the flag raised, PowerPoint
        /// is activated and the presentation is closed.
        /// </summary>
        private void OnClose(PowerPointMSO.Presentation pptDoc, ref bool cancel)
        {
            if (!deactivateevents)
            {
                cancel = true;
            }
            else
            {
                if (WinPowerPointControl.powerpoint != null)
                {
                    WinPowerPointControl.powerpoint.Activate();
                }
                pptDoc.Close();
            }
        }

        private void OnClose1(PowerPointMSO.Presentation pptDoc)
        {
            if (deactivateevents)
            {
                if (WinPowerPointControl.powerpoint != null)
                {
                    WinPowerPointControl.powerpoint.Activate();
                }
                pptDoc.Close();
                pptDoc = null;
            }
            
        }

        /// <summary>
        /// Before each opened presentation is handled, the add-in at CustomUI\backstage.pptx under
        /// the application folder is added and loaded when that file exists; failures are ignored.
        /// </summary>
        private void OnOpenDoc(PowerPointMSO.Presentation pptDoc)
        {
            string t_customUIFile = Application.StartupPath + "\\CustomUI\\backstage.pptx";
            if (File.Exists(t_customUIFile))
            {
                try
                {
                    PowerPointMSO.AddIn t_addIn = WinPowerPointControl.powerpoint.AddIns.Add(t_customUIFile);
                    t_addIn.Loaded = Microsoft.Office.Core.MsoTriState.msoTrue;
                }
                catch {}
            }
            OnNewDoc(pptDoc);
        }

        /// <summary>
        /// A presentation opened while the flag is false, that is, not by LoadDocument0, is closed
        /// straight away. The flag is raised around Close so that OnClose lets it through.
        /// </summary>
        private void OnNewDoc(PowerPointMSO.Presentation pptDoc)
        {
            if (!deactivateevents)
            {
                deactivateevents = true;
                pptDoc.Close();
                deactivateevents = false;
            }
        }

        private void OnQuit(PowerPointMSO.Presentation pre)
        {
        }

        private void OnPrint(PowerPointMSO.Presentation pre)
        {
            if (!deactivateevents)
            {
                pre.PrintOut(-1, -1, "", 0, (Microsoft.Office.Core.MsoTriState)(-99));
            }
        }

        /// <summary>
        /// The flag stays raised for the whole load so OnOpenDoc does not close the file being
        /// opened, and finally lowers it even on failure.
        /// </summary>
        public void LoadDocument0(string t_filename, bool isHost)
        {
            this.deactivateevents = true;
            this.filename = t_filename;
            
            try
            {
                if (WinPowerPointControl.powerpoint != null && WinPowerPointControl.powerpoint.Presentations!=null)
                {
                    // Opens the file writable, as a titled presentation, with a window, which is
                    // needed for a frame window to be embedded.
                    presentation = WinPowerPointControl.powerpoint.Presentations.Open(filename, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);
                    if (presentation != null)
                    {
                        CustomPresentation pre = new CustomPresentation(presentation , isHost);
                        // The key is the file path, so loading the same path twice makes Add
                        // throw, and the caller gets that exception.
                        openedPresentations.Add(filename, pre);
                        // Takes the top-level window of the PowerPoint frame class and makes this
                        // control its parent, so PowerPoint is drawn inside the control.
                        pptWnd = FindWindow("PPTFrameClass", null);
                        SetParent(pptWnd, this.Handle.ToInt32());
                        this.OnResize();
                    }
                }
                if (presentation == null)
                {
                    // A failed load reaches the caller as this exception.
                    throw new ValidPresentationsException();
                }
            }
            finally
            {
                this.deactivateevents = false;
            }
        }

        public void RestoreWord() 
        {
            try
            {
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shifts the embedded window up and left and enlarges it so its caption and borders lie
        /// outside the control's client area. With borders of 2, caption 23 and a 440x336 control,
        /// the window goes to (-4,-31) with size 448x367, so its bottom edge lands at 336.
        /// </summary>
        public void OnResize()
        {
            #region CS
            int clientBorderWidth = SystemInformation.Border3DSize.Width;
            int clientBorderHeight = SystemInformation.Border3DSize.Height;
            int titleBarHeight = SystemInformation.CaptionHeight;
            int toolWindowTitleBarHeight = SystemInformation.ToolWindowCaptionHeight;
            WinPowerPointControl.MoveWindow(WinPowerPointControl.pptWnd, -(2 * clientBorderWidth), -(3 * clientBorderHeight + titleBarHeight + 2), this.Bounds.Width + 2 * 2 * clientBorderWidth, this.Bounds.Height + titleBarHeight + 2 * 2 * clientBorderHeight, true);
            #endregion
        }

        /// <summary>
        /// Handler for the control's Resize event; it keeps the embedded window fitted to the new
        /// size.
        /// </summary>
        private void OnResize(object sender, System.EventArgs e)
        {
            this.OnResize();
        }

        public void RestoreCommandBars()
        {
            try
            {
            }
            catch
            {
            }
        }

        public void SetCanDownload(bool canDownload)
        {
            this.canDownload = canDownload;
        }

        public void SetCanPush(bool canPush)
        {
            this.canPush = canPush;
        }

        public void SetNeedLock(bool needLock)
        {
            this.needLock = needLock;
        }

        public void SetFolder(string folder)
        {
            this.folder = folder;
        }

        public void setHasPrint(bool hasPrint)
        {
            this.hasPrint = hasPrint;
        }

        public void setOutLinkId(string outLinkId)
        {
            this.outLinkId = outLinkId;
        }

        private void WinPowerPointControl_Load(object sender, System.EventArgs e)
        {
            // Filling the parent means parent resizes reach the Resize handler and, in turn, the
            // embedded window.
            this.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// 获取当前活动文档的文件名
        /// </summary>
        public string getActiveFileName()
        {
            // Returns null when no opened presentation is flagged as host.
            String t_opendFileName = null;
            foreach (String t_openFilename in this.openedPresentations.Keys)
            {
                if (this.openedPresentations[t_openFilename].IsHost)
                {
                    t_opendFileName = t_openFilename;
                    break;
                }
            }
            return t_opendFileName;
        }
    }

    public class PresentationsInstanceException: System.Exception
    {
        public PresentationsInstanceException() { }
    }

    /// <summary>
    /// Thrown by LoadDocument0 when no presentation could be opened.
    /// </summary>
    public class ValidPresentationsException : System.Exception
    {
        public ValidPresentationsException() { }
    }

    public class PowerPointInstanceException : System.Exception
    {
        public PowerPointInstanceException()
        {
        }
    }

    /// <summary>
    /// Pairs an opened presentation with a flag saying whether it is the host; the control picks
    /// the first host entry it finds for saving, printing and reporting the active file name.
    /// </summary>
    public class CustomPresentation
    {
        private PowerPointMSO.Presentation pre;
        private bool isHost;

        public CustomPresentation(PowerPointMSO.Presentation pre, bool isHost)
        {
            this.pre = pre;
            this.isHost = isHost;
        }

        public PowerPointMSO.Presentation GetPresentation
        {
            set { this.pre = value; }
            get { return this.pre; }
        }

        public bool IsHost
        {
            set { this.isHost = value; }
            get { return this.isHost; }
        }
    }
}
