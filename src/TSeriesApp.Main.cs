/*
 * Starts the program as a single instance and lays out the main form: a floorplan caption with
 * arrows, an Options tab, four collapsible bottom panels, two preset file dialogs and a 5 s timer.
 * Load restores the preferences and then enters demo mode or connects, and FormClosing saves them
 * and disconnects. DemoMode swaps the node array between ten local nodes and empty slots, and
 * WndProc switches it as the USB device arrives or leaves, unless the user chose demo mode. Paint
 * draws the listener heads and meter bars of the current plan, with an alert image centred on top
 * while the configuration is invalid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace TELTANEX.DRADETIA.TSeries
{
	public partial class TSeriesApp : System.Windows.Forms.Form
	{
		private bool _DemoMode;

		/// <summary>
		/// One instance at a time.
		/// </summary>
		[STAThread]
		static void Main()
		{
			bool bCreated;
			// Creates and takes the named mutex; bCreated is false when another process already
			// holds that name, and then this one quits without showing a window.
			LSRMutexObj = new Mutex(true, "TELTANEX.DRADETIA.TSeries", out bCreated);
			if (!bCreated)
				return;

			Application.Run(new TSeriesApp());
			// Runs only after Application.Run returns, that is, when the main form has closed.
			LSRMutexObj.ReleaseMutex();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// The panel widths come from _FullSizes in the order Volume, Source, RMC, EQ, the same
		/// order Load uses for _Prefs._Open. Volume is placed at 800 minus its width so that it
		/// ends at the right edge of the 800 px client area.
		/// </summary>
		private void InitializeComponent()
		{
			this.FloorplanName = new System.Windows.Forms.Label();
			this.LeftArrow = new System.Windows.Forms.PictureBox();
			this.RightArrow = new System.Windows.Forms.PictureBox();
			this.OptionsTab = new System.Windows.Forms.PictureBox();
			this.CollapseExpand = new TELTANEX.DRADETIA.TSeries.CollapseExpand();
			this.EQ = new TELTANEX.DRADETIA.TSeries.EQ();
			this.RMC = new TELTANEX.DRADETIA.TSeries.RMC();
			this.Source = new TELTANEX.DRADETIA.TSeries.Source();
			this.Volume = new TELTANEX.DRADETIA.TSeries.Volume();
			this.savePreset = new System.Windows.Forms.SaveFileDialog();
			this.openPreset = new System.Windows.Forms.OpenFileDialog();
			this.timer = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			// 
			// FloorplanName
			// 
			this.FloorplanName.BackColor = System.Drawing.Color.Transparent;
			this.FloorplanName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.FloorplanName.Location = new System.Drawing.Point(300, 6);
			this.FloorplanName.Name = "FloorplanName";
			this.FloorplanName.Size = new System.Drawing.Size(200, 22);
			this.FloorplanName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// LeftArrow
			// 
			this.LeftArrow.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LeftArrow.Location = new System.Drawing.Point(274, 6);
			this.LeftArrow.Name = "LeftArrow";
			this.LeftArrow.Size = new System.Drawing.Size(22, 22);
			this.LeftArrow.Tag = "<";
			this.LeftArrow.Paint += new System.Windows.Forms.PaintEventHandler(this.Caption_Paint);
			this.LeftArrow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LeftArrow_MouseDown);
			// 
			// RightArrow
			// 
			this.RightArrow.Cursor = System.Windows.Forms.Cursors.Hand;
			this.RightArrow.Location = new System.Drawing.Point(504, 6);
			this.RightArrow.Name = "RightArrow";
			this.RightArrow.Size = new System.Drawing.Size(22, 22);
			this.RightArrow.Tag = ">";
			this.RightArrow.Paint += new System.Windows.Forms.PaintEventHandler(this.Caption_Paint);
			this.RightArrow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RightArrow_MouseDown);
			// 
			// OptionsTab
			// 
			this.OptionsTab.Cursor = System.Windows.Forms.Cursors.Hand;
			this.OptionsTab.Location = new System.Drawing.Point(46, 458);
			this.OptionsTab.Name = "OptionsTab";
			this.OptionsTab.Size = new System.Drawing.Size(70, 22);
			this.OptionsTab.Tag = "Options";
			this.OptionsTab.Paint += new System.Windows.Forms.PaintEventHandler(this.Caption_Paint);
			this.OptionsTab.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OptionsTab_MouseDown);
			// 
			// CollapseExpand
			// 
			this.CollapseExpand.Cursor = System.Windows.Forms.Cursors.Hand;
			this.CollapseExpand.Location = new System.Drawing.Point(31, 480);
			this.CollapseExpand.Name = "CollapseExpand";
			this.CollapseExpand.Size = new System.Drawing.Size(15, 120);
			this.CollapseExpand.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CollapseExpand_MouseDown);
			// 
			// EQ
			// 
			this.EQ.Location = new System.Drawing.Point(46, 480);
			this.EQ.Name = "EQ";
			this.EQ.Size = new System.Drawing.Size(_FullSizes[3], 120);
			this.EQ.Collapse += new TELTANEX.DRADETIA.TSeries.EQ.PanelHandler(this.OnCollapse);
			this.EQ.Expand += new TELTANEX.DRADETIA.TSeries.EQ.PanelHandler(this.OnExpand);
			this.EQ.EQOn += new TELTANEX.DRADETIA.TSeries.EQ.OnHandler(this.EQ_EQOn);
			this.EQ.HFCornerChange += new TELTANEX.DRADETIA.TSeries.EQ.ValueHandler(this.EQ_HFCornerChange);
			this.EQ.HFGainChange += new TELTANEX.DRADETIA.TSeries.EQ.ValueHandler(this.EQ_HFGainChange);
			this.EQ.LFCornerChange += new TELTANEX.DRADETIA.TSeries.EQ.ValueHandler(this.EQ_LFCornerChange);
			this.EQ.LFGainChange += new TELTANEX.DRADETIA.TSeries.EQ.ValueHandler(this.EQ_LFGainChange);
			this.EQ.RecallClicked += new TELTANEX.DRADETIA.TSeries.EQ.PanelHandler(this.EQ_RecallClicked);
			this.EQ.StoreClicked += new TELTANEX.DRADETIA.TSeries.EQ.PanelHandler(this.EQ_StoreClicked);
			// 
			// RMC
			// 
			this.RMC.Location = new System.Drawing.Point(443, 480);
			this.RMC.Name = "RMC";
			this.RMC.Size = new System.Drawing.Size(_FullSizes[2], 120);
			this.RMC.Collapse += new TELTANEX.DRADETIA.TSeries.RMC.PanelHandler(this.OnCollapse);
			this.RMC.Expand += new TELTANEX.DRADETIA.TSeries.RMC.PanelHandler(this.OnExpand);
			this.RMC.BypassClicked += new TELTANEX.DRADETIA.TSeries.RMC.ClickHandler(this.RMC_BypassClicked);
			this.RMC.RMCClicked += new TELTANEX.DRADETIA.TSeries.RMC.ClickHandler(this.RMC_RMCClicked);
			this.RMC.GraphClicked += new TELTANEX.DRADETIA.TSeries.RMC.PanelHandler(this.RMC_GraphClicked);
			// 
			// Source
			// 
			this.Source.Location = new System.Drawing.Point(600, 480);
			this.Source.Name = "Source";
			this.Source.Size = new System.Drawing.Size(_FullSizes[1], 120);
			this.Source.Collapse += new TELTANEX.DRADETIA.TSeries.Source.PanelHandler(this.OnCollapse);
			this.Source.Expand += new TELTANEX.DRADETIA.TSeries.Source.PanelHandler(this.OnExpand);
			this.Source.SourceChanged += new TELTANEX.DRADETIA.TSeries.Source.SourceHandler(this.Source_SourceChanged);
			// 
			// Volume
			// 
			this.Volume.Location = new System.Drawing.Point(800 - _FullSizes[0], 480);
			this.Volume.Name = "Volume";
			this.Volume.Size = new System.Drawing.Size(_FullSizes[0], 120);
			this.Volume.Collapse += new TELTANEX.DRADETIA.TSeries.Volume.PanelHandler(this.OnCollapse);
			this.Volume.Expand += new TELTANEX.DRADETIA.TSeries.Volume.PanelHandler(this.OnExpand);
			this.Volume.VolumeChange += new TELTANEX.DRADETIA.TSeries.Volume.ValueHandler(this.Volume_VolumeChange);
			this.Volume.DimChange += new TELTANEX.DRADETIA.TSeries.Volume.SwitchHandler(this.Volume_DimChange);
			this.Volume.MuteChange += new TELTANEX.DRADETIA.TSeries.Volume.SwitchHandler(this.Volume_MuteChange);
			this.Volume.MetersClicked += new TELTANEX.DRADETIA.TSeries.Volume.PanelHandler(this.Volume_MetersClicked);
			// 
			// savePreset
			// 
			this.savePreset.DefaultExt = "xml";
			this.savePreset.Filter = "Preset files (*.xml)|*.xml";
			this.savePreset.Title = "Save Preset";
			// 
			// openPreset
			// 
			this.openPreset.DefaultExt = "xml";
			this.openPreset.Filter = "Preset files (*.xml)|*.xml";
			this.openPreset.Title = "Open Preset";
			// 
			// timer
			// 
			this.timer.Interval = 5000;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
			// 
			// TSeriesApp
			// 
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.Add(this.FloorplanName);
			this.Controls.Add(this.LeftArrow);
			this.Controls.Add(this.RightArrow);
			this.Controls.Add(this.OptionsTab);
			this.Controls.Add(this.CollapseExpand);
			this.Controls.Add(this.EQ);
			this.Controls.Add(this.RMC);
			this.Controls.Add(this.Source);
			this.Controls.Add(this.Volume);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "TSeriesApp";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "T Series Control Center";
			this.Load += new System.EventHandler(this.TSeriesApp_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TSeriesApp_FormClosing);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.TSeriesApp_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TSeriesApp_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TSeriesApp_MouseMove);
			this.SvSet += new TELTANEX.DRADETIA.TSeries.TSeriesApp.SvSetHandler(this.Multicast_SvSet);
			this.ConnectionInactive += new TELTANEX.DRADETIA.TSeries.TSeriesApp.ConnectionInactiveHandler(this.LostConnection);
			this.ResumeLayout(false);
		}

		#endregion

		#region Properties

		public bool RMCMode
		{
			get { return _RMCMode; }
			set { _RMCMode = value; }
		}

		/// <summary>
		/// Setting it shows that plan; -1 is the blank plan.
		/// </summary>
		public int CurrentFloorplan
		{
			get { return _CurrentFloorplan; }
			set
			{
				// UpdateFloorplan runs on every set, even when the value does not change.
				_CurrentFloorplan = value;
				UpdateFloorplan();
			}
		}

		public eTheames CurrentTheame
		{
			get { return _Prefs._CurrentTheame; }
		}

		public eUnits DelayUnits
		{
			get { return _Prefs._DelayUnits; }
		}

		public NodeTS[] Nodes
		{
			get { return _Nodes; }
		}

		public Form[] Forms
		{
			get { return _Forms; }
		}

		public Preferences Prefs
		{
			get { return _Prefs; }
		}

		public byte[] MeterVals
		{
			get { return _MeterVals; }
		}

		/// <summary>
		/// On, the program leaves the network and works on ten local nodes: 1 to 8 full-range
		/// speakers, 9 and 10 subwoofers. Off, it drops them and connects.
		/// </summary>
		public bool DemoMode
		{
			get { return _DemoMode; }
			set
			{
				// Disconnects before the nodes below are disposed and replaced.
				if (value)
					DisconnectNetwork(true);
				_DemoMode = value;
				CloseAllSpeakerPopups();
				if (_Meters != null)
				{
					_Meters.Close();
					_Meters = null;
				}
				if (_RMCDisplay != null)
				{
					_RMCDisplay.Close();
					_RMCDisplay = null;
				}
				// The progress bar is closed only when entering demo mode.
				if (value && _ProgressBar != null)
				{
					_ProgressBar.Close();
					_ProgressBar = null;
				}

				for (int lp = 0; lp < _Nodes.Length; lp++)
				{
					if (_Nodes[lp] != null)
						_Nodes[lp].Dispose();
					// Slots 0–7 get 6 and the other slots get 12 as the first argument, and each
					// node's address is its slot plus 1; leaving demo mode empties every slot.
					// Clearing _GetAttributes marks the slot's attributes as not yet fetched.
					_Nodes[lp] = value ? new NodeTS(lp < 8 ? (byte)6 : (byte)12, (ushort)(lp + 1), false, null) : null;
					_GetAttributes[lp] = false;
				}

				if (!value)
					ConnectNetwork();
				// Without a device ConnectNetwork has gone back to demo mode, which picked the plan
				if (_DemoMode == value)
					FindFloorplan();
			}
		}

		/// <summary>
		/// Demo mode as the user chooses it in Options: kept in the preferences, and not undone by a
		/// device that arrives or leaves.
		/// </summary>
		public void SelectDemoMode(bool bDemoMode)
		{
			_bDemoModeSelected = bDemoMode;
			_Prefs._DemoMode = bDemoMode;
			// Sets the property only on a real change, because each set closes the popups and
			// rebuilds every node.
			if (DemoMode != bDemoMode)
				DemoMode = bDemoMode;
		}

		#endregion

		#region Start and End

		private void TSeriesApp_Load(object sender, System.EventArgs e)
		{
			LoadPreferences();

			// An empty point means no window position was saved, so the form stays where the
			// designer put it.
			if (!_Prefs._WindowLocation.IsEmpty)
				Location = _Prefs._WindowLocation;
			Volume.Open = _Prefs._Open[0];
			Source.Open = _Prefs._Open[1];
			RMC.Open = _Prefs._Open[2];
			EQ.Open = _Prefs._Open[3];
			RecalcLayout();
			UpdateFloorplan();

			// SelectDemoMode also records the choice, so a device that arrives later does not end
			// demo mode.
			if (_Prefs._DemoMode)
				SelectDemoMode(true);
			else
				ConnectNetwork();
		}

		private void TSeriesApp_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Window positions are saved only for the floating windows that are open.
			_Prefs._WindowLocation = Location;
			if (_Options != null)
				_Prefs._OptionsPos = _Options.Location;
			if (_Meters != null)
				_Prefs._MetersPos = _Meters.Location;
			if (_RMCDisplay != null)
				_Prefs._RMCPos = _RMCDisplay.Location;

			SavePreferences();
			DisconnectNetwork(true);
		}

		/// <summary>
		/// The USB device arrives: connect, unless the user chose demo mode. It leaves: disconnect
		/// and go on in demo mode.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// LParam points to a DEV_BROADCAST_HDR whose device type is the second 32-bit field,
			// at offset 4; some device-change messages carry no data, so zero is checked first.
			if (m.Msg == WM_DEVICECHANGE && m.LParam != IntPtr.Zero && Marshal.ReadInt32(m.LParam, 4) == DBT_DEVTYP_HANDLE)
			{
				if (m.WParam.ToInt32() == DBT_DEVICEARRIVAL)
				{
					bDeviceArrival = true;
					if (!_bDemoModeSelected && DemoMode)
						DemoMode = false;
				}
				else if (m.WParam.ToInt32() == DBT_DEVICEREMOVECOMPLETE)
				{
					bDeviceArrival = false;
					// Disconnects even when demo mode was chosen, but switches to demo mode only
					// when it was not.
					DisconnectNetwork(false);
					if (!_bDemoModeSelected)
						DemoMode = true;
				}
			}

			// Every message still goes to the base form.
			base.WndProc(ref m);
		}

		#endregion

		#region Painting

		private void TSeriesApp_Paint(object sender, PaintEventArgs e)
		{
			if (_CurrentFloorplan != -1)
			{
				Floorplan floorplan = _Floorplans[_CurrentFloorplan];
				// NormalHead picks the full-size or the small head images, indexed by the chosen
				// listener.
				Bitmap head = (floorplan.NormalHead ? _Heads : _HeadsSm)[(int)_Prefs._Listener];

				if (head != null)
					foreach (Point point in floorplan.Head)
						e.Graphics.DrawImage(head, point.X, point.Y, head.Width, head.Height);

				DrawMeters(e.Graphics);
			}

			if (!_ValidConfig && _Alert != null)
				e.Graphics.DrawImage(_Alert, (ClientSize.Width - _Alert.Width) / 2, (ClientSize.Height - _Alert.Height) / 2, _Alert.Width, _Alert.Height);
		}

		/// <summary>
		/// A level bar at each speaker's SPL point, from the last meter frame.
		/// </summary>
		public void DrawMeters(Graphics g)
		{
			if (_CurrentFloorplan == -1)
				return;

			foreach (Speaker speaker in _Floorplans[_CurrentFloorplan].Speakers)
			{
				Rectangle bar = new Rectangle(speaker.SPL.X, speaker.SPL.Y, 6, 40);
				// Scales the 0–255 meter value to the 40 px bar with integer division, so 128
				// gives 5120 / 255 = 20 px; speaker numbers start at 1, so Def − 1 is the index.
				// The fill grows up from the bar's bottom.
				int level = _MeterVals[(int)speaker.Def - 1] * bar.Height / 255;

				g.FillRectangle(Brushes.Black, bar);
				g.FillRectangle(Brushes.LimeGreen, bar.X, bar.Bottom - level, bar.Width, level);
			}
		}

		/// <summary>
		/// The arrows and the Options tab show their Tag as text.
		/// </summary>
		private void Caption_Paint(object sender, PaintEventArgs e)
		{
			Control control = (Control)sender;
			e.Graphics.FillRectangle(SystemBrushes.Control, control.ClientRectangle);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, control.Width - 1, control.Height - 1);
			TextRenderer.DrawText(e.Graphics, (string)control.Tag, Font, control.ClientRectangle, SystemColors.ControlText);
		}

		#endregion
	}
}
