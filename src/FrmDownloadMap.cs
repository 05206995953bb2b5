/*
 * Lets the user pick a map from a list fetched from the CityAdvisor web service, then downloads
 * its zip archive and unpacks it under the application's maps folder. The designer-enabled
 * tmrDownloading fires once after the form opens and fills LstMaps; choosing an item sets
 * selectedMap and enables the menu items. Download resolves the link on the UI thread, then starts
 * DownloadMap on a worker thread. That thread reports progress and completion only through Invoke
 * into ChangePgDownloadingMethod. The downloading flag, downloadlink and selectedMap are shared
 * between the menu handlers and that thread.
 */
#region using
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Threading;
using System.Net;
using branenor.CityAdvisor.net.cityadvisor.ws;
using System.Globalization;
#endregion
namespace branenor.CityAdvisor
{
    /// <summary>
    /// Description résumée de FrmDownloadMap.
    /// </summary>
    public class FrmDownloadMap : System.Windows.Forms.Form
    {
        #region Designer components
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem mnuDownload;
        private System.Windows.Forms.MenuItem mnuMenu;
        private System.Windows.Forms.MenuItem mnuDetails;
        private System.Windows.Forms.MenuItem mnuClose;
        private ListBox LstMaps;
        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblWait;
        private System.Windows.Forms.Timer tmrDownloading;
        private System.Windows.Forms.ProgressBar pgDownloading;
        private System.Windows.Forms.Timer tmrHide;
        #endregion
        /// <summary>
        /// Filled by tmrDownloading_Tick; the selection handler searches it by parsed ProductId.
        /// </summary>
        MapInfo[] Maps;
        /// <summary>
        /// Null until the first selection; the Details and Download items stay disabled until then,
        /// so their handlers can read it.
        /// </summary>
        MapInfo selectedMap;
        /// <summary>
        /// Written on the UI thread just before the worker starts, then read only by DownloadMap.
        /// </summary>
        string downloadlink;
        /// <summary>
        /// Set before the thread starts and cleared in DownloadMap's finally, so a second Download
        /// click meanwhile only shows a message.
        /// </summary>
        bool downloading = false;
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.mnuDownload = new System.Windows.Forms.MenuItem();
            this.mnuMenu = new System.Windows.Forms.MenuItem();
            this.mnuDetails = new System.Windows.Forms.MenuItem();
            this.mnuClose = new System.Windows.Forms.MenuItem();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblWait = new System.Windows.Forms.Label();
            this.tmrDownloading = new System.Windows.Forms.Timer();
            this.pgDownloading = new System.Windows.Forms.ProgressBar();
            this.LstMaps = new ListBox();
            this.tmrHide = new System.Windows.Forms.Timer();
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.mnuDownload);
            this.mainMenu1.MenuItems.Add(this.mnuMenu);
            // 
            // mnuDownload
            // 
            this.mnuDownload.Enabled = false;
            this.mnuDownload.Text = "Download";
            this.mnuDownload.Click += new System.EventHandler(this.mnuDownload_Click);
            // 
            // mnuMenu
            // 
            this.mnuMenu.MenuItems.Add(this.mnuDetails);
            this.mnuMenu.MenuItems.Add(this.mnuClose);
            this.mnuMenu.Text = "Menu";
            // 
            // mnuDetails
            // 
            this.mnuDetails.Enabled = false;
            this.mnuDetails.Text = "View Details";
            this.mnuDetails.Click += new System.EventHandler(this.mnuDetails_Click);
            // 
            // mnuClose
            // 
            this.mnuClose.Text = "Close";
            this.mnuClose.Click += new System.EventHandler(this.mnuClose_Click);
            // 
            // pnlTitle
            // 
            this.pnlTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTitle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(48)), ((System.Byte)(48)), ((System.Byte)(48)));
            this.pnlTitle.Controls.Add(this.lblTitle);
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(240, 30);
            // 
            // lblTitle
            // 
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblTitle.Font = new System.Drawing.Font("Century Gothic", 11F, System.Drawing.FontStyle.Regular);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(0, 6);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(240, 24);
            this.lblTitle.Text = "Download maps";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblWait
            // 
            this.lblWait.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWait.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(48)), ((System.Byte)(48)), ((System.Byte)(48)));
            this.lblWait.Font = new System.Drawing.Font("Century Gothic", 12F, System.Drawing.FontStyle.Regular);
            this.lblWait.ForeColor = System.Drawing.Color.White;
            this.lblWait.Location = new System.Drawing.Point(0, 149);
            this.lblWait.Name = "lblWait";
            this.lblWait.Size = new System.Drawing.Size(240, 119);
            this.lblWait.Text = "Please wait while cityadvisor download map informations from the server";
            this.lblWait.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tmrDownloading
            // 
            this.tmrDownloading.Enabled = true;
            this.tmrDownloading.Tick += new System.EventHandler(this.tmrDownloading_Tick);
            // 
            // pgDownloading
            // 
            this.pgDownloading.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pgDownloading.Location = new System.Drawing.Point(0, 248);
            this.pgDownloading.Name = "pgDownloading";
            this.pgDownloading.Size = new System.Drawing.Size(240, 20);
            this.pgDownloading.Visible = false;
            // 
            // LstMaps
            // 
            this.LstMaps.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.LstMaps.Location = new System.Drawing.Point(0, 30);
            this.LstMaps.Name = "LstMaps";
            this.LstMaps.Size = new System.Drawing.Size(240, 238);
            this.LstMaps.TabIndex = 0;
            this.LstMaps.Visible = false;
            // 
            // tmrHide
            // 
            this.tmrHide.Interval = 5000;
            this.tmrHide.Tick += new System.EventHandler(this.tmrHide_Tick);
            // 
            // FrmDownloadMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(48)), ((System.Byte)(48)), ((System.Byte)(48)));
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.pgDownloading);
            this.Controls.Add(this.lblWait);
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.LstMaps);
            this.Menu = this.mainMenu1;
            this.Name = "FrmDownloadMap";
            this.Text = "CityAdvisor";
            this.Load += new System.EventHandler(this.FrmDownloadMap_Load);
            this.pnlTitle.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #region Constructeur
        public FrmDownloadMap()
        {
            //
            // requis pour la prise en charge du Concepteur Windows Forms
            //
            InitializeComponent();
        }
        #endregion
        #region Gestion des événements
        /// <summary>
        /// Setting DialogResult closes a form shown with ShowDialog and reports Cancel.
        /// </summary>
        private void mnuClose_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void FrmDownloadMap_Load(object sender, EventArgs e)
        {
            this.LstMaps.SelectedIndexChanged += new EventHandler(LstMaps_SelectedIndexChanged);
        }

        private void LstMaps_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The item's Tag is matched against each ProductId parsed as a short; if none matches,
            // selectedMap keeps its previous value but the menus are still enabled.
            short mapId = LstMaps.SelectedItem().Tag;
            foreach (MapInfo map in Maps)
            {
                if (short.Parse(map.ProductId) == mapId)
                {
                    selectedMap = map; break;
                }
            }
            mnuDownload.Enabled = true;
            mnuDetails.Enabled = true;
        }
        delegate void ChangePgDownloading(string expression, string value);

        /// <summary>
        /// The timer starts enabled with the default interval and switches itself off first, so the
        /// blocking service call runs only once.
        /// </summary>
        private void tmrDownloading_Tick(object sender, EventArgs e)
        {
            try
            {
                tmrDownloading.Enabled = false;

                CityAdvisorServices ws = new CityAdvisorServices();
                // Examples: "zh-cn" becomes "zh-CHS", "zh-hk" becomes "zh-CHT", and "fr-fr"
                // becomes "fr". A culture name shorter than two characters throws, which ends in
                // the catch below.
                string lang = CultureInfo.CurrentCulture.Name.ToLower();
                if (lang == "zh-cn")
                {
                    lang = "zh-CHS";
                }
                else if (lang == "zh-tw" || lang == "zh-hk")
                {
                    lang = "zh-CHT";
                }
                else
                {
                    lang = lang.Substring(0, 2);
                }
                  
                Maps = ws.GetMapList(lang);
                foreach (MapInfo map in Maps)
                {
                    // A ProductId that does not parse as a short throws, leaving the list hidden
                    // and showing the error text.
                    short ProductId = short.Parse(map.ProductId);
                    LstMaps.AddItem(ProductId, map.Name, ProductId);
                }
                lblWait.Visible = false;
                LstMaps.Visible = true;
            }
            catch
            {
                // The timer stays disabled, so the list is not fetched again while the form is
                // open.
                lblWait.Text = "Error happed when getting maps, please retry later";
            }

        }

        private void mnuDetails_Click(object sender, System.EventArgs e)
        {
            // Uses the title label's text as the message box caption.
            MessageBox.Show(selectedMap.Name + "\r\n" + selectedMap.Guid, lblTitle.Text);
        }

        private void mnuDownload_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!downloading)
                {
                    pgDownloading.Visible = true;
                    CityAdvisorServices ws = new CityAdvisorServices();
                    // Only the text before the first '|' is kept; a reply "a|b" gives the link
                    // "a".
                    downloadlink = ws.GetMapLink_ByGUID(selectedMap.Guid).Split('|')[0];
                    ThreadStart threadStart = new ThreadStart(DownloadMap);
                    Thread thread = new Thread(threadStart);
                    downloading = true;
                    thread.Start();
                }
                else
                {
                    MessageBox.Show("There is already a map download, please try again later.");
                }
            }
            catch (WebException)
            {
                // Only network errors are caught here; downloading is still false if the link
                // request fails, so Download can be tried again.
                MessageBox.Show("A network error is occured. please check your connection and try again");
            }
        }

        /// <summary>
        /// Runs on the worker thread, so every control change is marshalled through Invoke with a
        /// property name and a string value.
        /// </summary>
        private void DownloadMap()
        {
            FileStream fileStream = null;
            try
            {
                //set pgDownloading maximum, minimum and value
                ChangePgDownloading changePgDownloading = new ChangePgDownloading(ChangePgDownloadingMethod);
                WebRequest request = WebRequest.Create(downloadlink);
                WebResponse response = request.GetResponse();
                // ContentLength is -1 when the server sends no length, so Max turns it into 0.
                this.Invoke(changePgDownloading, new string[] { "Maximum", Math.Max(response.ContentLength, 0).ToString() });
                this.Invoke(changePgDownloading, new string[] { "Minimum", "0" });
                this.Invoke(changePgDownloading, new string[] { "Value", "0" });
                Stream remoteStream = response.GetResponseStream();
                // The downloaded archive keeps the last URL segment as its name inside the maps
                // folder and is deleted after unpacking.
                string fileName = downloadlink.Substring(downloadlink.LastIndexOf('/') + 1);
                string localFile = Program.ApplicationPath + "/maps/" + fileName;
                FileStream localStream = new FileStream(localFile, FileMode.Create);
                byte[] buffer = new byte[1024];
                int bytesRead;
                int downloadedValue = 0;
                // Reads 1 KB chunks; each chunk makes a synchronous Invoke, so the worker waits
                // for the UI thread on every update.
                while ((bytesRead = remoteStream.Read(buffer, 0, buffer.Length))!=0)
                {
                    downloadedValue += bytesRead;
                    // Value is the running byte total; the bar holds it at the Maximum set from
                    // ContentLength.
                    this.Invoke(changePgDownloading, new string[] { "Value", downloadedValue.ToString()});
                    localStream.Write(buffer, 0, bytesRead);
                }
                remoteStream.Close();
                localStream.Close();
                // The bar is hidden before extraction, which reports no progress.
                this.Invoke(changePgDownloading, new string[] { "Visible", "False" });
                
                fileStream = File.OpenRead(localFile);
                // Entries are read in archive order; each Read on zipStream returns only the bytes
                // of the current entry.
                ZipInputStream zipStream = new ZipInputStream(fileStream);
                ZipEntry zipEntry = null;

                while ((zipEntry = zipStream.GetNextEntry()) != null)
                {
                    // Rooted names and names with ".." or ":" segments are skipped so nothing is
                    // written outside the maps folder.
                    if (!IsRelativeToMaps(zipEntry.Name))
                    {
                        continue;
                    }
                    if (zipEntry.IsDirectory)
                    {
                        try
                        {
                            // Errors while creating a folder are ignored; a later file in it still
                            // creates its folder itself.
                            Directory.CreateDirectory(Program.ApplicationPath + "\\maps\\" + zipEntry.Name);
                        }
                        catch (Exception) { }
                    }
                    else if (zipEntry.IsFile)
                    {
                        // The initial size is overwritten by the first Read.
                        int size = 2048;
                        byte[] data = new byte[2048];
                        string filename = zipEntry.Name;
                        string entryFile = Program.ApplicationPath + "\\maps\\" + filename;
                        // An archive need not hold an entry for each folder of its files.
                        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(entryFile));

                        FileStream fs = new FileStream(entryFile, FileMode.Create);
                        // Read returns 0 at the end of the current entry, not of the whole
                        // archive.
                        while ((size = zipStream.Read(data, 0, data.Length))!=0)
                        {
                            fs.Write(data, 0 , size);
                        }
                        fs.Close();
                    }
                }
                zipStream.Close();
                Thread.Sleep(1000);
                try
                {
                    // A failed delete is ignored and leaves the archive in the maps folder.
                    File.Delete(localFile);
                }
                catch { }
                // The "Downloaded" case ignores the value and shows the success text.
                this.Invoke(changePgDownloading, new string[] { "Downloaded", "False" });
            }
            catch (WebException)
            {
                MessageBox.Show("Network problem, download interroped.");
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                // Runs after success or any failure, so a new download can start; fileStream is
                // the archive opened for reading.
                downloading = false;
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }
        /// <summary>
        /// Examples: "city/a.map" passes; "../a", "a\\..\\b", "C:/a" and "a:b" fail, as do null and
        /// empty names.
        /// </summary>
        private static bool IsRelativeToMaps(string entryName)
        {
            if (entryName == null || entryName.Length == 0 || System.IO.Path.IsPathRooted(entryName))
            {
                return false;
            }
            foreach (string part in entryName.Split('/', '\\'))
            {
                if (part == ".." || part.IndexOf(':') >= 0)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Invoked on the UI thread with a property name; numeric and boolean values are parsed
        /// from their strings, and unknown names do nothing.
        /// </summary>
        private void ChangePgDownloadingMethod(string expression, string value)
        {
            switch (expression)
            {
                case "Maximum":
                    pgDownloading.Maximum = int.Parse(value); break;
                case "Minimum":
                    pgDownloading.Minimum = int.Parse(value); break;
                case "Value":
                    // A server that sends no length (-1) leaves the bar at a Maximum of 0.
                    pgDownloading.Value = Math.Min(int.Parse(value), pgDownloading.Maximum); break;
                case "Visible":
                    pgDownloading.Visible = bool.Parse(value); break;
                case "Downloaded":
                    lblWait.Text = "The map was successfully downloaded";
                    lblWait.Visible = true;
                    tmrHide.Enabled = true;
                    break;
                default: break;
            }
        }
        #endregion

        /// <summary>
        /// Enabled by the "Downloaded" case; with its 5000 ms interval it hides the success text
        /// about five seconds later and disables itself so it fires once.
        /// </summary>
        private void tmrHide_Tick(object sender, EventArgs e)
        {
            lblWait.Visible = false;
            tmrHide.Enabled = false;
        }
    }
}
