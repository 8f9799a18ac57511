using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Threading;
using TELTANEX.VALRIBEX.Networking;
using TELTANEX.VALRIBEX.Storage;

namespace TELTANEX.DRADETIA.TSeries
{
	public partial class TSeriesApp : System.Windows.Forms.Form
	{
		#region Windows Plug and play strings

		/// <summary>
		/// Windows sends this message when hardware is added or removed. Its wParam carries an
		/// event code such as the two below.
		/// </summary>
		private const int WM_DEVICECHANGE = 0x0219;
		private const int DBT_DEVICEARRIVAL = 0x8000;
		private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
		/// <summary>
		/// This value in a DEV_BROADCAST_HDR's device-type field means the notification is about a
		/// device opened by handle.
		/// </summary>
		private const int DBT_DEVTYP_HANDLE = 6;

		#endregion

		#region Constant Values

		private bool bDeviceArrival;

		//gui constants
		public double[] DELAY_SECONDS = new double[] {

				0.0000, 0.0003, 0.0007, 0.0010, 0.0013, 
				0.0017, 0.0020, 0.0027, 0.0030, 0.0033, 
				0.0037, 0.0040, 0.0044, 0.0047, 0.0050, 
				0.0054, 0.0057, 0.0060, 0.0063, 0.0067, 
				0.0070, 0.0073, 0.0077, 0.0080, 0.0083, 
				0.0087, 0.0090, 0.0093, 0.0097, 0.0100, 
				0.0103, 0.0106, 0.0110, 0.0113, 0.0116, 
				0.0120, 0.0123, 0.0126, 0.0130, 0.0133, 
				0.0136, 0.0139, 0.0143, 0.0146, 0.0149, 
				0.0153, 0.0156, 0.0159, 0.0163, 0.0166, 
				0.0169, 0.0172, 0.0176, 0.0179, 0.0182, 
				0.0186, 0.0189, 0.0192, 0.0196, 0.0199, 
				0.0202, 0.0205, 0.0209, 0.0212, 0.0215, 
				0.0219, 0.0222, 0.0225, 0.0229, 0.0232, 
				0.0235, 0.0239, 0.0242, 0.0245, 0.0248};

		/// <summary>
		/// This array has 0.1 m steps from 0.0 to 7.9. The declared size of 80 makes the compiler
		/// reject an initializer with any other count, so a new step needs both the size and a
		/// value.
		/// </summary>
		public double[] DELAY_METERS = new double[80] {
				0.000, 0.100, 0.200, 0.300, 0.400, 0.500, 0.600, 0.700, 0.800, 0.900, 
				1.000, 1.100, 1.200, 1.300, 1.400, 1.500, 1.600, 1.700, 1.800, 1.900, 
				2.000, 2.100, 2.200, 2.300, 2.400, 2.500, 2.600, 2.700, 2.800, 2.900, 
				3.000, 3.100, 3.200, 3.300, 3.400, 3.500, 3.600, 3.700, 3.800, 3.900, 
				4.000, 4.100, 4.200, 4.300, 4.400, 4.500, 4.600, 4.700, 4.800, 4.900, 
				5.000, 5.100, 5.200, 5.300, 5.400, 5.500, 5.600, 5.700, 5.800, 5.900, 
				6.000, 6.100, 6.200, 6.300, 6.400, 6.500, 6.600, 6.700, 6.800, 6.900, 
				7.000, 7.100, 7.200, 7.300, 7.400, 7.500, 7.600, 7.700, 7.800, 7.900};

		/// <summary>
		/// The declared size of 80 must match the element count exactly, the same as for
		/// DELAY_METERS.
		/// </summary>
		public double[] DELAY_FEET = new double[80] {
				0.0, 1.0, 2.0, 3.1, 4.1, 5.1, 6.1, 7.1, 8.1, 9.2, 
				10.2, 11.2, 12.2, 13.2, 14.2, 15.3, 16.3, 17.3, 18.3, 19.3, 
				20.3, 21.4, 22.4, 23.4, 24.4, 25.4, 26.5, 27.5, 28.5, 29.5, 
				30.5, 31.5, 32.6, 33.6, 34.6, 35.6, 36.6, 37.7, 38.7, 39.7, 
				40.7, 41.7, 42.7, 43.8, 44.8, 45.8, 46.8, 47.8, 48.8, 49.9, 
				50.9, 51.9, 52.9, 53.9, 55.0, 56.0, 57.0, 58.0, 59.0, 60.0, 
				61.1, 62.1, 63.1, 64.1, 65.1, 66.2, 67.2, 68.2, 69.2, 70.2, 
				71.2, 72.3, 73.3, 74.3, 75.3, 76.3, 77.4, 78.4, 79.4, 80.4 	};
		#endregion

		#region Member Variables
		/// <summary>
		/// The speaker IDs of each room layout, in the order of _Floorplans. The constructor fills it.
		/// </summary>
		TSeriesApp.eSpeakerID[][] _Configs;

		/// <summary>
		/// The room layouts. The constructor fills it.
		/// </summary>
		private TSeriesApp.Floorplan[] _Floorplans;

		public event TSeriesApp.SvSetHandler SvSet;
		public event TSeriesApp.ConnectionInactiveHandler ConnectionInactive;
		private System.Drawing.Drawing2D.GraphicsPath _PathData;
		private int _ActiveIndex;
		//tooltip
		private System.Windows.Forms.ToolTip _ToolTip;

		//FLOORPLAN VARS
		private System.Collections.ArrayList _PathLabels;				//holds the label of each region path
		/// <summary>
		/// This indexes _Floorplans, the constructor's 27 plans; -1, set by the constructor, is the blank plan.
		/// </summary>
		private int _CurrentFloorplan = 0;					//index to last floorplan

		private Network _Network;					//network object
		private TSMessaging _Messaging;					//TSeries network messages
		/// <summary>
		/// There is one slot per speaker; the constructor makes the ten slots.
		/// </summary>
		private NodeTS[] _Nodes = new NodeTS[6];						//array of channel specific controls
		private bool[] _GetAttributes = new bool[6];					//array of flags

		//GUI
		private TSeriesApp.Preferences _Prefs;						//preference class instance

		private System.Drawing.Bitmap[] _Heads = new Bitmap[18];
		private System.Drawing.Bitmap[] _HeadsSm = new Bitmap[16];	//scaled bitmaps

		private Thread _SVSendThread;
		/// <summary>
		/// This starts true so that a send loop checking it runs as soon as the thread starts.
		/// Setting it false asks that loop to stop.
		/// </summary>
		private bool _SendThread = true;
		/// <summary>
		/// ArrayList is not synchronized. If both the UI and _SVSendThread touch this list, every
		/// access needs a common lock.
		/// </summary>
		private ArrayList _SVUpdateList = new ArrayList();				//array list for nodes to update

		//meters
		private byte[] _MeterVals = new Byte[48];

		/// <summary>
		/// A ulong counter will not wrap in any practical run time.
		/// </summary>
		private ulong _MessageCounter;
		private System.Drawing.Bitmap[] _MeterBackground = new Bitmap[3];
		private System.Drawing.Bitmap[] _MeterLeds = new Bitmap[3];
		private System.Drawing.Bitmap _Alert;

		//config 
		private bool _ValidConfig = false;
		private bool _RMCMode;
		private byte _source = 0;
		private TSeriesApp.RMC_state _rmc_state;
		//gui 
		private int [] _FullSizes = new int[2] {858,732};
		private System.Windows.Forms.Form[] _Forms = new Form[5];
		private System.Windows.Forms.PictureBox OptionsTab;

		private Options _Options;
		private Meters _Meters;
		private RMCDisplay _RMCDisplay;
		private System.Windows.Forms.Label FloorplanName;
		private CollapseExpand CollapseExpand;
		private System.Windows.Forms.PictureBox RightArrow;
		private System.Windows.Forms.PictureBox LeftArrow;
		private Source Source;
		private RMC RMC;
		private EQ EQ;
		private Volume Volume;
		private ConnectProgress _ProgressBar;

		//flag that tracks if the user has enabled demo mode manually
		//otherwise we get a mess when the user disconnects from a demoboard!
		private bool _bDemoModeSelected;
		/// <summary>
		/// This is separate from _bDemoModeSelected. It marks a disconnect that is in progress.
		/// </summary>
		private bool _bDisconnecting;
		private System.Windows.Forms.SaveFileDialog savePreset;
		private System.Windows.Forms.OpenFileDialog openPreset;
		private System.Windows.Forms.ImageList imageSmMeters;
		private System.Windows.Forms.ImageList imageLgMeters;
		private System.Windows.Forms.ImageList imageMeterBk;
		private System.Windows.Forms.Timer timer;
		private System.ComponentModel.IContainer components;

		#endregion
	}
}
