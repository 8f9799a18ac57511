/*
 * Builds the main form's fixed lookup tables and starting state, lets the designer code build the
 * controls, and then loads embedded bitmaps. Three delay tables of 256 entries each grow in a
 * straight line with their index, so a single index gives the same step in each unit. Twenty-seven
 * speaker configurations and twenty-seven floorplans are stored in two arrays, and the entries at
 * the same index hold the same set of speaker IDs. Session fields start as empty containers, null
 * slots and -1 "nothing selected" markers. InitializeComponent runs next, then the tooltip is
 * created and the head and alert images are read, and any image resource that is absent leaves its
 * slot null.
 */
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;

namespace TELTANEX.DRADETIA.TSeries
{
	public partial class TSeriesApp : System.Windows.Forms.Form
	{
		/// <summary>
		/// The constructor runs in three phases, and their order matters. First it fills every
		/// lookup table and container field. Next InitializeComponent builds the controls. Last it
		/// creates the tooltip and loads the images. Because the fields are set first, any handler
		/// or setter that runs during InitializeComponent and reads them finds allocated arrays and
		/// -1 markers, not null references. Nothing here reads the hardware or the preferences
		/// file. A missing image resource leaves a null bitmap. A resource that exists but is not a
		/// valid image throws, and that exception ends construction of the form.
		/// </summary>
		public TSeriesApp()
		{
			// Entry i equals i/3, rounded to six decimals, and the table has 256 entries from 0 to
			// 85. Index 3 gives 1.000000, index 4 gives 1.333333 and index 255 gives 85.000000.
			// Valid indices are 0 through 255, the same range a byte holds, so a byte index can
			// never fall outside the array. An int of 256 or more throws IndexOutOfRangeException.
			// To change the step or the length, keep this table and the two that follow parallel,
			// because one index is meant to select the same step in all three.
			this.DELAY_SECONDS = new double[] {0.000000, 0.333333, 0.666667, 1.000000, 1.333333, 1.666667, 2.000000, 2.333333, 2.666667, 3.000000, 3.333333, 3.666667, 4.000000, 4.333333, 4.666667, 5.000000, 5.333333, 5.666667, 6.000000, 6.333333, 6.666667, 7.000000, 7.333333, 7.666667, 8.000000, 8.333333, 8.666667, 9.000000, 9.333333, 9.666667, 10.000000, 10.333333, 10.666667, 11.000000, 11.333333, 11.666667, 12.000000, 12.333333, 12.666667, 13.000000, 13.333333, 13.666667, 14.000000, 14.333333, 14.666667, 15.000000, 15.333333, 15.666667, 16.000000, 16.333333, 16.666667, 17.000000, 17.333333, 17.666667, 18.000000, 18.333333, 18.666667, 19.000000, 19.333333, 19.666667, 20.000000, 20.333333, 20.666667, 21.000000, 21.333333, 21.666667, 22.000000, 22.333333, 22.666667, 23.000000, 23.333333, 23.666667, 24.000000, 24.333333, 24.666667, 25.000000, 25.333333, 25.666667, 26.000000, 26.333333, 26.666667, 27.000000, 27.333333, 27.666667, 28.000000, 28.333333, 28.666667, 29.000000, 29.333333, 29.666667, 30.000000, 30.333333, 30.666667, 31.000000, 31.333333, 31.666667, 32.000000, 32.333333, 32.666667, 33.000000, 33.333333, 33.666667, 34.000000, 34.333333, 34.666667, 35.000000, 35.333333, 35.666667, 36.000000, 36.333333, 36.666667, 37.000000, 37.333333, 37.666667, 38.000000, 38.333333, 38.666667, 39.000000, 39.333333, 39.666667, 40.000000, 40.333333, 40.666667, 41.000000, 41.333333, 41.666667, 42.000000, 42.333333, 42.666667, 43.000000, 43.333333, 43.666667, 44.000000, 44.333333, 44.666667, 45.000000, 45.333333, 45.666667, 46.000000, 46.333333, 46.666667, 47.000000, 47.333333, 47.666667, 48.000000, 48.333333, 48.666667, 49.000000, 49.333333, 49.666667, 50.000000, 50.333333, 50.666667, 51.000000, 51.333333, 51.666667, 52.000000, 52.333333, 52.666667, 53.000000, 53.333333, 53.666667, 54.000000, 54.333333, 54.666667, 55.000000, 55.333333, 55.666667, 56.000000, 56.333333, 56.666667, 57.000000, 57.333333, 57.666667, 58.000000, 58.333333, 58.666667, 59.000000, 59.333333, 59.666667, 60.000000, 60.333333, 60.666667, 61.000000, 61.333333, 61.666667, 62.000000, 62.333333, 62.666667, 63.000000, 63.333333, 63.666667, 64.000000, 64.333333, 64.666667, 65.000000, 65.333333, 65.666667, 66.000000, 66.333333, 66.666667, 67.000000, 67.333333, 67.666667, 68.000000, 68.333333, 68.666667, 69.000000, 69.333333, 69.666667, 70.000000, 70.333333, 70.666667, 71.000000, 71.333333, 71.666667, 72.000000, 72.333333, 72.666667, 73.000000, 73.333333, 73.666667, 74.000000, 74.333333, 74.666667, 75.000000, 75.333333, 75.666667, 76.000000, 76.333333, 76.666667, 77.000000, 77.333333, 77.666667, 78.000000, 78.333333, 78.666667, 79.000000, 79.333333, 79.666667, 80.000000, 80.333333, 80.666667, 81.000000, 81.333333, 81.666667, 82.000000, 82.333333, 82.666667, 83.000000, 83.333333, 83.666667, 84.000000, 84.333333, 84.666667, 85.000000};
			// Entry i is about i × 0.1148095, which is the DELAY_SECONDS entry at the same index
			// times 0.344428. For example, index 3 is 1.0 × 0.344428 = 0.344428, and index 255 is
			// 85 × 0.344428 ≈ 29.276396. The table has 256 entries, like the other two, so one
			// index is valid in all three. Values are rounded to six decimals, so adding up steps
			// will not exactly match an entry further along.
			this.DELAY_METERS = new double[] {0.000000, 0.114809, 0.229619, 0.344428, 0.459238, 0.574047, 0.688856, 0.803666, 0.918475, 1.033285, 1.148094, 1.262903, 1.377713, 1.492522, 1.607332, 1.722141, 1.836950, 1.951760, 2.066569, 2.181379, 2.296188, 2.410997, 2.525807, 2.640616, 2.755426, 2.870235, 2.985044, 3.099854, 3.214663, 3.329472, 3.444282, 3.559091, 3.673901, 3.788710, 3.903519, 4.018329, 4.133138, 4.247948, 4.362757, 4.477566, 4.592376, 4.707185, 4.821995, 4.936804, 5.051613, 5.166423, 5.281232, 5.396042, 5.510851, 5.625660, 5.740470, 5.855279, 5.970089, 6.084898, 6.199707, 6.314517, 6.429326, 6.544136, 6.658945, 6.773754, 6.888564, 7.003373, 7.118183, 7.232992, 7.347801, 7.462611, 7.577420, 7.692230, 7.807039, 7.921848, 8.036658, 8.151467, 8.266277, 8.381086, 8.495895, 8.610705, 8.725514, 8.840323, 8.955133, 9.069942, 9.184752, 9.299561, 9.414370, 9.529180, 9.643989, 9.758799, 9.873608, 9.988417, 10.103227, 10.218036, 10.332846, 10.447655, 10.562464, 10.677274, 10.792083, 10.906893, 11.021702, 11.136511, 11.251321, 11.366130, 11.480940, 11.595749, 11.710558, 11.825368, 11.940177, 12.054987, 12.169796, 12.284605, 12.399415, 12.514224, 12.629034, 12.743843, 12.858652, 12.973462, 13.088271, 13.203081, 13.317890, 13.432699, 13.547509, 13.662318, 13.777128, 13.891937, 14.006746, 14.121556, 14.236365, 14.351175, 14.465984, 14.580793, 14.695603, 14.810412, 14.925221, 15.040031, 15.154840, 15.269650, 15.384459, 15.499268, 15.614078, 15.728887, 15.843697, 15.958506, 16.073315, 16.188125, 16.302934, 16.417744, 16.532553, 16.647362, 16.762172, 16.876981, 16.991791, 17.106600, 17.221409, 17.336219, 17.451028, 17.565838, 17.680647, 17.795456, 17.910266, 18.025075, 18.139885, 18.254694, 18.369503, 18.484313, 18.599122, 18.713932, 18.828741, 18.943550, 19.058360, 19.173169, 19.287979, 19.402788, 19.517597, 19.632407, 19.747216, 19.862026, 19.976835, 20.091644, 20.206454, 20.321263, 20.436073, 20.550882, 20.665691, 20.780501, 20.895310, 21.010119, 21.124929, 21.239738, 21.354548, 21.469357, 21.584166, 21.698976, 21.813785, 21.928595, 22.043404, 22.158213, 22.273023, 22.387832, 22.502642, 22.617451, 22.732260, 22.847070, 22.961879, 23.076689, 23.191498, 23.306307, 23.421117, 23.535926, 23.650736, 23.765545, 23.880354, 23.995164, 24.109973, 24.224783, 24.339592, 24.454401, 24.569211, 24.684020, 24.798830, 24.913639, 25.028448, 25.143258, 25.258067, 25.372877, 25.487686, 25.602495, 25.717305, 25.832114, 25.946924, 26.061733, 26.176542, 26.291352, 26.406161, 26.520970, 26.635780, 26.750589, 26.865399, 26.980208, 27.095017, 27.209827, 27.324636, 27.439446, 27.554255, 27.669064, 27.783874, 27.898683, 28.013493, 28.128302, 28.243111, 28.357921, 28.472730, 28.587540, 28.702349, 28.817158, 28.931968, 29.046777, 29.161587, 29.276396};
			// Entry i is i × 1.13 / 3, which rounds to a step of 0.376667. Index 3 is exactly
			// 1.130000 and index 255 is 96.050000. Dividing an entry by the DELAY_METERS entry at
			// the same index gives about 3.2808, the number of feet in a meter (1.13 / 0.344428 ≈
			// 3.2808). The table therefore shows the same distances in feet. There are 256
			// entries, valid for indices 0 to 255.
			this.DELAY_FEET = new double[] {0.000000, 0.376667, 0.753333, 1.130000, 1.506667, 1.883333, 2.260000, 2.636667, 3.013333, 3.390000, 3.766667, 4.143333, 4.520000, 4.896667, 5.273333, 5.650000, 6.026667, 6.403333, 6.780000, 7.156667, 7.533333, 7.910000, 8.286667, 8.663333, 9.040000, 9.416667, 9.793333, 10.170000, 10.546667, 10.923333, 11.300000, 11.676667, 12.053333, 12.430000, 12.806667, 13.183333, 13.560000, 13.936667, 14.313333, 14.690000, 15.066667, 15.443333, 15.820000, 16.196667, 16.573333, 16.950000, 17.326667, 17.703333, 18.080000, 18.456667, 18.833333, 19.210000, 19.586667, 19.963333, 20.340000, 20.716667, 21.093333, 21.470000, 21.846667, 22.223333, 22.600000, 22.976667, 23.353333, 23.730000, 24.106667, 24.483333, 24.860000, 25.236667, 25.613333, 25.990000, 26.366667, 26.743333, 27.120000, 27.496667, 27.873333, 28.250000, 28.626667, 29.003333, 29.380000, 29.756667, 30.133333, 30.510000, 30.886667, 31.263333, 31.640000, 32.016667, 32.393333, 32.770000, 33.146667, 33.523333, 33.900000, 34.276667, 34.653333, 35.030000, 35.406667, 35.783333, 36.160000, 36.536667, 36.913333, 37.290000, 37.666667, 38.043333, 38.420000, 38.796667, 39.173333, 39.550000, 39.926667, 40.303333, 40.680000, 41.056667, 41.433333, 41.810000, 42.186667, 42.563333, 42.940000, 43.316667, 43.693333, 44.070000, 44.446667, 44.823333, 45.200000, 45.576667, 45.953333, 46.330000, 46.706667, 47.083333, 47.460000, 47.836667, 48.213333, 48.590000, 48.966667, 49.343333, 49.720000, 50.096667, 50.473333, 50.850000, 51.226667, 51.603333, 51.980000, 52.356667, 52.733333, 53.110000, 53.486667, 53.863333, 54.240000, 54.616667, 54.993333, 55.370000, 55.746667, 56.123333, 56.500000, 56.876667, 57.253333, 57.630000, 58.006667, 58.383333, 58.760000, 59.136667, 59.513333, 59.890000, 60.266667, 60.643333, 61.020000, 61.396667, 61.773333, 62.150000, 62.526667, 62.903333, 63.280000, 63.656667, 64.033333, 64.410000, 64.786667, 65.163333, 65.540000, 65.916667, 66.293333, 66.670000, 67.046667, 67.423333, 67.800000, 68.176667, 68.553333, 68.930000, 69.306667, 69.683333, 70.060000, 70.436667, 70.813333, 71.190000, 71.566667, 71.943333, 72.320000, 72.696667, 73.073333, 73.450000, 73.826667, 74.203333, 74.580000, 74.956667, 75.333333, 75.710000, 76.086667, 76.463333, 76.840000, 77.216667, 77.593333, 77.970000, 78.346667, 78.723333, 79.100000, 79.476667, 79.853333, 80.230000, 80.606667, 80.983333, 81.360000, 81.736667, 82.113333, 82.490000, 82.866667, 83.243333, 83.620000, 83.996667, 84.373333, 84.750000, 85.126667, 85.503333, 85.880000, 86.256667, 86.633333, 87.010000, 87.386667, 87.763333, 88.140000, 88.516667, 88.893333, 89.270000, 89.646667, 90.023333, 90.400000, 90.776667, 91.153333, 91.530000, 91.906667, 92.283333, 92.660000, 93.036667, 93.413333, 93.790000, 94.166667, 94.543333, 94.920000, 95.296667, 95.673333, 96.050000};

			// Holds 27 speaker layouts as a jagged array, with lengths from 1 to 10. Entry 0 is
			// Left alone and the last entry uses all ten IDs. Several entries have the same length
			// (there are four with four speakers), so the count alone never identifies a layout;
			// only the index does. Most base layouts come first and are then repeated with one and
			// two subwoofers added. Where a subwoofer sits inside an entry varies, so do not
			// assume subwoofers come last. The longest entry, with 10 IDs, matches the 10 slots of
			// _Nodes, _GetAttributes and _Forms.
			this._Configs = new eSpeakerID[][]{
				// 1 speaker
				new eSpeakerID[]
				{
					eSpeakerID.Left,
				},
				// 2 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.Left,
					eSpeakerID.Subwoofer1
				},
				// 2 speakers
				new eSpeakerID[]
				{
					eSpeakerID.Left,
					eSpeakerID.Right,
				},				
				// 3 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.Left,
					eSpeakerID.Right,
					eSpeakerID.Subwoofer1
				},
				// 4 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.Left,
					eSpeakerID.Subwoofer2,
					eSpeakerID.Subwoofer1,
					eSpeakerID.Right,
				},
				// 3 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Right,
				},
				// 4 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Right,
					eSpeakerID.Subwoofer1,
				},

				// 5 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Right,
					eSpeakerID.Subwoofer1,
					eSpeakerID.Subwoofer2
				},
				// 4 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
				},
				// 5 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
					eSpeakerID.Subwoofer1
				},
				// 6 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
					eSpeakerID.Subwoofer2,
					eSpeakerID.Subwoofer1
				},
				// 4 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Right,
					eSpeakerID.CenterSurround,
				},
				// 5 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Right,
					eSpeakerID.CenterSurround,
					eSpeakerID.Subwoofer1
				},
				// 6 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Right,
					eSpeakerID.CenterSurround,
					eSpeakerID.Subwoofer1,
					eSpeakerID.Subwoofer2
				},				
				// 5 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
				},
				// 6 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Subwoofer1,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
				},
				// 7 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Subwoofer1,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
					eSpeakerID.Subwoofer2
				},				
				// 6 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.Left,
					eSpeakerID.LeftExtra,
					eSpeakerID.Center,
					eSpeakerID.RightExtra,
					eSpeakerID.Right,
					eSpeakerID.CenterSurround
				},
				// 6 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
					eSpeakerID.CenterSurround
				},
				// 7 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Subwoofer1,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
					eSpeakerID.CenterSurround
				},
				// 8 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Subwoofer1,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
					eSpeakerID.CenterSurround,
					eSpeakerID.Subwoofer2
				},				
				// 7 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.LeftExtra,
					eSpeakerID.Center,
					eSpeakerID.RightExtra,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
				},
				// 8 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.LeftExtra,
					eSpeakerID.Subwoofer1,
					eSpeakerID.Center,
					eSpeakerID.RightExtra,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
				},
				// 9 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.LeftExtra,
					eSpeakerID.Subwoofer1,
					eSpeakerID.Center,
					eSpeakerID.RightExtra,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
					eSpeakerID.Subwoofer2
				},
				// 8 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
					eSpeakerID.CenterSurround,
					eSpeakerID.LeftExtra,
					eSpeakerID.RightExtra,
				},
				// 9 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Subwoofer1,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
					eSpeakerID.CenterSurround,
					eSpeakerID.LeftExtra,
					eSpeakerID.RightExtra				
				},
				// 10 speakers
				new eSpeakerID[] 
				{
					eSpeakerID.LeftSurround,
					eSpeakerID.Left,
					eSpeakerID.Center,
					eSpeakerID.Subwoofer1,
					eSpeakerID.Right,
					eSpeakerID.RightSurround,
					eSpeakerID.CenterSurround,
					eSpeakerID.Subwoofer2,
					eSpeakerID.LeftExtra,
					eSpeakerID.RightExtra
				},
			};

			// Holds 27 floorplans, one for each _Configs entry at the same index, with the same
			// set of speaker IDs. The order within an entry differs for some of them ("6.1 2xSub"
			// and the three "8" plans), so match speakers by ID, not by position. A plan passes
			// either one Point and true, or the two-point array {(351,201),(351,183)} and false.
			// Every plan that has a CenterSurround uses the second form. Each Speaker takes two
			// points with the same x (the second usually 13 pixels lower), an outline of four to
			// eight points, one further point, then its ID. Some subwoofers add extra points.
			_Floorplans = new Floorplan[]{
											new Floorplan("Mono", "Floorplans/Mono",
											new Speaker[]{
															new Speaker(new Point(307,167), 
																		new Point(307,180),
																	   new Point[]{
																					   new Point(362, 80),
																						new Point(436, 80),
																						new Point(439, 93),
																						new Point(437, 220),
																						new Point(360, 220),
																						new Point(358, 90)												
																					},
																	   new Point(321,34), eSpeakerID.Left),
														}, new Point(325,278), true),
											new Floorplan("Mono Sub", "Floorplans/Mono_Sub",										// Mono w/ 1 sub
											new Speaker[]{
															new Speaker(new Point(307,167), 
																		new Point(307,180),
																		new Point[]{
																					   new Point(362, 80),
																					   new Point(436, 80),
																					   new Point(493, 93),
																					   new Point(437, 220),
																					   new Point(360, 220),
																					   new Point(358, 90)												
																				   },
																	   new Point(321,34), eSpeakerID.Left),
															new Speaker(new Point(600,160), 
																		new Point(600,173),
																		new Point[]{
																					   new Point(502, 89),
																					   new Point(513, 81),
																					   new Point(581, 81),
																					   new Point(581, 168),
																					   new Point(571, 176),
																					   new Point(503, 174)												
																				   },
																	   new Point(614,27), eSpeakerID.Subwoofer1)
														}, new Point(325,278), true),
											new Floorplan("Stereo", "Floorplans/Stereo",			
 											new Speaker[]{
																new Speaker(new Point(70, 192), 
																			new Point(70, 205), 
																			new Point[]{
																							new Point(124,135),
																							new Point(185, 132),
																							new Point(201, 143),
																							new Point(201, 239),
																							new Point(145, 244),
																							new Point(130, 230),
																						},
																			new Point(84, 59), eSpeakerID.Left),
											 new Speaker(new Point(694, 191),
																			new Point(694, 204), 
 																			new Point[]{
 																							new Point(594,140),
 																							new Point(616,132),
 																							new Point(669,137),
 																							new Point(664,231),
 																							new Point(651,244),
 																							new Point(592,244),
 																						},
																			new Point(708, 58), eSpeakerID.Right)
 														}, new Point(325,278), true),
											 new Floorplan("Stereo Sub", "Floorplans/Stereo_Sub",																				// stereo
 											new Speaker[]{
 																new Speaker(new Point(70, 192), 
																			new Point(70, 205), 
 																			new Point[]{
 																							new Point(124,135),
																							new Point(185, 132),
																							new Point(201, 143),
																							new Point(201, 239),
 																							new Point(145, 244),
 																							new Point(130, 230),
 																						},
 																			new Point(84, 59), eSpeakerID.Left),
 											 new Speaker(new Point(694, 191),
																			new Point(694, 204), 
 																			new Point[]{
 																							new Point(594,140),
 																							new Point(616,132),
 																							new Point(669,137),
 																							new Point(664,231),
 																							new Point(651,244),
 																							new Point(592,244),
 																						},
																			new Point(708, 58), eSpeakerID.Right),
											new Speaker(new Point(309, 167), 
																			new Point(309,180),
																			new Point[]{
 																							new Point(362,92),
 																							new Point(368, 81),
																							new Point(432,82),
																							new Point(440,93),
																							new Point(437,173),
																							new Point(432, 176),
																							new Point(364,177),
																							new Point(361,171)												
																						},
																			new Point(323,34), eSpeakerID.Subwoofer1,
																			new Point(364, 107))
 														}, new Point(325,278), true),
											 new Floorplan("Stereo 2xSub", "Floorplans/Stereo_2Sub",																			// stereo
												new Speaker[]{
																new Speaker(new Point(70, 192), 
																			new Point(70, 205), 
																			new Point[]{
																							new Point(125,135),
																							new Point(185, 131),
																							new Point(200, 141),
																							new Point(202, 239),
																							new Point(143, 242),
																							new Point(129, 229),
																						},
																			new Point(84, 59), eSpeakerID.Left),
																new Speaker(new Point(332, 162), 
																			new Point(332,175),
																			new Point[]{
																							new Point(228,85),
																							new Point(297,85),
																							new Point(308, 96),
																							new Point(308, 181),
																							new Point(232, 186),
																							new Point(228, 180)												
																						},
																			new Point(346, 29), eSpeakerID.Subwoofer2),
																new Speaker(new Point(423, 162), 
																			new Point(423,175),
																			new Point[]{
																							new Point(476,94),
																							new Point(489, 85),
																							new Point(557,85),
																							new Point(556,176),
																							new Point(546, 186),
																							new Point(478, 181)												
																						},
																			new Point(437, 29), eSpeakerID.Subwoofer1),
												 new Speaker(new Point(694, 192),
																				new Point(694, 205), 
																				new Point[]{
																								new Point(595,141),
																								new Point(616,135),
																								new Point(670,135),
																								new Point(666,231),
																								new Point(651,246),
																								new Point(592,242),
																							},
																				new Point(708, 58), eSpeakerID.Right)

 											}, new Point(325,278), true),
											new Floorplan("LCR", "Floorplans/Lcr",
											 new Speaker[]{
																new Speaker(new Point(47, 185), 
																			new Point(47, 198), 
																			new Point[]{
																							new Point(99,143),
																							new Point(139, 133),
																							new Point(170, 146),
																							new Point(171, 217),
																							new Point(134, 230),
																							new Point(104, 217),
																						},
																			new Point(61, 52), eSpeakerID.Left),
																new Speaker(new Point(333, 166), 
																			new Point(333,179),
																			new Point[]{
																							new Point(381,103),
																							new Point(418, 103),
																							new Point(420, 174),
																							new Point(381, 174)												
																						},
																			new Point(347, 33), eSpeakerID.Center),
												 new Speaker(new Point(727, 185),
																				new Point(727, 198), 
																				new Point[]{
																								new Point(635,143),
																								new Point(665,133),
																								new Point(703,143),
																								new Point(696,214),
																								new Point(663,226),
																								new Point(629,214),
																							},
																				new Point(741, 52), eSpeakerID.Right)

 														}, new Point(325,183), true),
 											 new Floorplan("LCR Sub", "Floorplans/Lcr_Sub",
 											 new Speaker[]{
 																new Speaker(new Point(47, 185), 
																			new Point(47, 198), 
 																			new Point[]{
 																							new Point(100,142),
 																							new Point(141, 134),
 																							new Point(168, 145),
 																							new Point(172, 218),
 																							new Point(136, 230),
 																							new Point(105, 217),
 																						},
																			new Point(61, 52), eSpeakerID.Left),
 																new Speaker(new Point(333, 166), 
																			new Point(333,179),
 																			new Point[]{
 																							new Point(382,102),
 																							new Point(419, 104),
 																							new Point(421, 173),
 																							new Point(382, 172)												
 																						},
																			new Point(347, 33), eSpeakerID.Center),
 												 new Speaker(new Point(727, 185),
																				new Point(727, 198), 
 																				new Point[]{
 																								new Point(635,142),
 																								new Point(665,132),
 																								new Point(704,142),
 																								new Point(696,215),
 																								new Point(666,226),
 																								new Point(630,215),
 																							},
																				new Point(741, 52), eSpeakerID.Right),
 												new Speaker(new Point(469, 165), 
																				new Point(469,178),
 																				new Point[]{
 																								new Point(516, 107),
 																								new Point(533,93),
 																								new Point(587,96),
 																								new Point(584,153),
 																								new Point(563,172),
 																								new Point(514, 166)												
 																							},
 	 																new Point(483,32), eSpeakerID.Subwoofer1,
																			new Point(518, 121))
 														}, new Point(325,183), true),
 											new Floorplan("LCR 2xSub", "Floorplans/Lcr_2Sub",
											 new Speaker[]{
															new Speaker(new Point(47, 185), 
																		new Point(47, 198), 
																		new Point[]{
																						new Point(99,143),
																						new Point(138, 133),
																						new Point(167, 143),
																						new Point(172, 217),
																						new Point(136, 229),
																						new Point(106, 216),
																					},
																		new Point(61, 52), eSpeakerID.Left),
											 new Speaker(new Point(337, 162), 
																		new Point(337,173),
																		new Point[]{
																						new Point(382,103),
																						new Point(418, 103),
																						new Point(418, 175),
																						new Point(381, 175)												
																					},
																		new Point(351, 29), eSpeakerID.Center),
											 new Speaker(new Point(727, 185),
																			new Point(727, 198), 
																			new Point[]{
																							new Point(636,142),
																							new Point(665,132),
																							new Point(702,142),
																							new Point(696,215),
																							new Point(665,225),
																							new Point(629,217),
																							new Point(634,145),
																						},
																			new Point(741, 52), eSpeakerID.Right),
 											new Speaker(new Point(469, 165), 
																			new Point(469,178),
 																			new Point[]{
 																							new Point(516, 107),
																							new Point(536,93),
																							new Point(586,97),
																							new Point(584,153),
																							new Point(562,175),
																							new Point(515, 165)												
 																						},
 	 																new Point(485,29), eSpeakerID.Subwoofer1,
																		new Point(0,0)),
 											new Speaker(new Point(181, 162), 
																			new Point(181,175),
 																			new Point[]{
 																							new Point(224, 98),
																							new Point(275,94),
																							new Point(296, 108),
																							new Point(296, 169),
																							new Point(246, 175),
																							new Point(227, 155)												
 																						},
 	 																new Point(195,29), eSpeakerID.Subwoofer2,
																		new Point(0,0))
 														}, new Point(325,183), true),
											 new Floorplan("Quad", "Floorplans/Quad",
											 new Speaker[]{
															new Speaker(new Point(21, 382), 
																		new Point(21, 395), 
															new Point[]{
																			new Point(96,271),
																			new Point(155, 234),
																			new Point(220, 253),
																			new Point(231, 373),
																			new Point(173, 418),
																			new Point(108, 391)												
																		},
																		new Point(35, 249), eSpeakerID.LeftSurround),
															new Speaker(new Point(87, 192), 
																		new Point(87, 205), 
																		new Point[]{
	 																						new Point(156,115),
																						new Point(208,111),
																						new Point(223, 120),
																						new Point(223, 208),
																						new Point(173, 213),
																						new Point(159,202)												
																					},
																		new Point(101, 59), eSpeakerID.Left),
															new Speaker(new Point(680, 191), 
																		new Point(680, 204), 
																		new Point[]{
	 																						new Point(578,120),
																						new Point(595,111),
																						new Point(645,116),
																						new Point(641,201),
																						new Point(626,213),
																						new Point(576,209)												
																					},
																		new Point(694, 58), eSpeakerID.Right),
															new Speaker(new Point(750, 382), 
																		new Point(750, 395), 
	 																new Point[]{
																			new Point(583,253),
																			new Point(649,237),
																			new Point(711,271),
																			new Point(693,391),
																			new Point(630,418),
																			new Point(576,376)												
																		},
																		new Point(764, 249), eSpeakerID.RightSurround)
																	}, new Point(325,183), true),																											
											 new Floorplan("Quad Sub", "Floorplans/Quad_Sub",
											 new Speaker[]{
															new Speaker(new Point(21, 382), 
																		new Point(21, 395), 
															new Point[]{
																			new Point(95,268),
																			new Point(156, 235),
																			new Point(221, 252),
																			new Point(231, 370),
																			new Point(173, 416),
																			new Point(110, 391)												
																		},
																		new Point(35, 249), eSpeakerID.LeftSurround),
															new Speaker(new Point(87, 192), 
																		new Point(87, 205), 
																		new Point[]{
																						new Point(156,115),
																						new Point(206,111),
																						new Point(221,120),
																						new Point(224,209),
																						new Point(172,212),
																						new Point(158,200)												
																					},
																		new Point(101, 59), eSpeakerID.Left),
															new Speaker(new Point(680, 191), 
																		new Point(680, 204), 
																		new Point[]{
	 																						new Point(577,121),
																						new Point(597,113),
																						new Point(644,115),
																						new Point(641,200),
																						new Point(626,214),
																						new Point(575,208)												
																					},
																		new Point(694, 58), eSpeakerID.Right),
															new Speaker(new Point(750, 382), 
																		new Point(750, 395), 
	 																new Point[]{
																			new Point(584,253),
																			new Point(648,235),
																			new Point(711,270),
																			new Point(694,390),
																			new Point(630,416),
																			new Point(574,373)												
																		},
																		new Point(764, 249), eSpeakerID.RightSurround),
														
																new Speaker(new Point(309, 167), 
																			new Point(309,180),
																			new Point[]{
					 																		new Point(362,93),
					 																		new Point(368, 82),
																							new Point(433,83),
																							new Point(441,94),
																							new Point(437,174),
																							new Point(363, 174)												
																						},
																			new Point(323,34), eSpeakerID.Subwoofer1,
																		new Point(0,0))
  																	}, new Point(325,183), true),
 											new Floorplan("Quad 2xSub", "Floorplans/Quad_2Sub",
											new Speaker[]{
															new Speaker(new Point(21, 382), 
																		new Point(21, 395), 
															new Point[]{
																			new Point(92,273),
																			new Point(157, 235),
																			new Point(220, 255),
																			new Point(231, 372),
																			new Point(174, 415),
																			new Point(108, 391)												
																		},
																		new Point(35, 249), eSpeakerID.LeftSurround),
															new Speaker(new Point(87, 192), 
																		new Point(87, 205), 
																		new Point[]{
																						new Point(154,116),
																						new Point(207,111),
																						new Point(222, 122),
																						new Point(223, 208),
																						new Point(173, 212),
																						new Point(161, 197)												
																					},
																		new Point(101, 59), eSpeakerID.Left),
															new Speaker(new Point(680, 191), 
																		new Point(680, 204), 
																		new Point[]{
																						new Point(579,120),
																						new Point(600,111),
																						new Point(643,115),
																						new Point(641,201),
																						new Point(625,212),
																						new Point(575,208)												
																					},
																		new Point(694, 58), eSpeakerID.Right),
															new Speaker(new Point(750, 382), 
																		new Point(750, 395), 
																		new Point[]{
																						new Point(583,254),
																						new Point(643,235),
																						new Point(712,273),
																						new Point(695,392),
																						new Point(631,415),
																						new Point(575,373)												
																					},
																		new Point(764, 249), eSpeakerID.RightSurround),
														
																new Speaker(new Point(332, 162), 
																			new Point(332,175),
																			new Point[]{
					 																		new Point(235,84),
					 																		new Point(306,84),
																							new Point(319,97),
																							new Point(316,183),
																							new Point(239,183)												
																						},
																			new Point(346, 29), eSpeakerID.Subwoofer2),
																new Speaker(new Point(423, 162), 
																			new Point(423,175),
																			new Point[]{
																							new Point(469,94),
																							new Point(480,84),
																							new Point(549,84),
																							new Point(548,183),
																							new Point(471, 183)												
																						},
																			new Point(437, 29), eSpeakerID.Subwoofer1)
															}, new Point(325,183), true),
											new Floorplan("LCRS", "Floorplans/Lcrs",
											 new Speaker[]{
																new Speaker(new Point(47, 185), 
																			new Point(47, 198), 
																			new Point[]{
																							new Point(98,144),
																							new Point(141, 132),
																							new Point(165, 144),
																							new Point(170, 220),
																							new Point(137, 231),
																							new Point(105, 216),
																						},
																			new Point(61, 52), eSpeakerID.Left),
																new Speaker(new Point(333, 167), 
																			new Point(333,180),
																			new Point[]{
																							new Point(382,104),
																							new Point(418, 104),
																							new Point(418, 173),
																							new Point(382, 173)												
																						},
																			new Point(347, 34), eSpeakerID.Center),
												 new Speaker(new Point(727, 185),
																				new Point(727, 198), 
																				new Point[]{
																								new Point(635,142),
																								new Point(666,132),
																								new Point(702,142),
																								new Point(696,215),
																								new Point(667,227),
																								new Point(630,216),
																							},
																				new Point(741, 52), eSpeakerID.Right),
																new Speaker(new Point(303, 414), 
																			new Point(303, 427), 
																			new Point[]{
																							new Point(361,284),
																							new Point(446, 284),
																							new Point(454, 335),
																							new Point(449, 451),
																							new Point(360, 452),
																							new Point(355, 334)												
																						},
																			new Point(317, 281), eSpeakerID.CenterSurround)												
 														}, new Point[]{new Point(351,201), new Point(351,183)}, false),
											 new Floorplan("LCRS Sub", "Floorplans/Lcrs_Sub",
											 new Speaker[]{
 																new Speaker(new Point(47, 185), 
																			new Point(47, 198), 
 																			new Point[]{
																							new Point(98,144),
																							new Point(141, 132),
																							new Point(165, 144),
																							new Point(170, 220),
																							new Point(137, 231),
																							new Point(105, 216),
 																						},
																			new Point(61, 52), eSpeakerID.Left),
 																new Speaker(new Point(333, 167), 
																			new Point(333,180),
 																			new Point[]{
																							new Point(382,104),
																							new Point(418, 104),
																							new Point(418, 173),
																							new Point(382, 173)												
 																						},
																			new Point(347, 34), eSpeakerID.Center),
 												 new Speaker(new Point(727, 185),
																				new Point(727, 198), 
 																				new Point[]{
																								new Point(635,142),
																								new Point(666,132),
																								new Point(702,142),
																								new Point(696,215),
																								new Point(667,227),
																								new Point(630,216),
 																							},
																				new Point(741, 52), eSpeakerID.Right),
																new Speaker(new Point(303, 414), 
																			new Point(303, 427), 
																			new Point[]{
																							new Point(361,284),
																							new Point(446, 284),
																							new Point(454, 335),
																							new Point(449, 451),
																							new Point(360, 452),
																							new Point(355, 334)												
																						},
																			new Point(317, 281), eSpeakerID.CenterSurround),												
 												new Speaker(new Point(470, 166), 
																				new Point(470,179),
 																				new Point[]{
 																								new Point(517, 108),
																								new Point(533,92),
																								new Point(587,98),
																								new Point(584,154),
																								new Point(565,173),
																								new Point(515, 165)												
 																							},
 	 																new Point(484,33), eSpeakerID.Subwoofer1, new Point(0,0))
 														}, new Point[]{new Point(351,201), new Point(351,183)}, false),
											 new Floorplan("LCRS 2xSub", "Floorplans/Lcrs_2Sub",
											 new Speaker[]{
															new Speaker(new Point(47, 185), 
																		new Point(47, 198), 
																		new Point[]{
																						new Point(98,144),
																						new Point(141, 132),
																						new Point(165, 144),
																						new Point(170, 220),
																						new Point(137, 231),
																						new Point(105, 216),
																					},
																		new Point(61, 52), eSpeakerID.Left),
											 new Speaker(new Point(333, 167), 
																		new Point(333,180),
																		new Point[]{
																						new Point(382,104),
																						new Point(418, 104),
																						new Point(418, 173),
																						new Point(382, 173)												
																					},
																		new Point(347, 34), eSpeakerID.Center),
											 new Speaker(new Point(727, 185),
																			new Point(727, 198), 
																			new Point[]{
																							new Point(635,142),
																							new Point(666,132),
																							new Point(702,142),
																							new Point(696,215),
																							new Point(667,227),
																							new Point(630,216),
																						},
																			new Point(741, 52), eSpeakerID.Right),
																new Speaker(new Point(303, 414), 
																			new Point(303, 427), 
																			new Point[]{
																							new Point(361,284),
																							new Point(446, 284),
																							new Point(454, 335),
																							new Point(449, 451),
																							new Point(360, 452),
																							new Point(355, 334)												
																						},
																			new Point(317, 281), eSpeakerID.CenterSurround),												
 											new Speaker(new Point(470, 165), 
																			new Point(470,178),
 																			new Point[]{
 																							new Point(516, 108),
																							new Point(533,92),
																							new Point(587,99),
																							new Point(584,154),
																							new Point(563,174),
																							new Point(515, 165)												
 																						},
 	 																new Point(484,33), eSpeakerID.Subwoofer1, new Point(0,0)),
 											new Speaker(new Point(181, 166), 
																			new Point(181,179),
 																			new Point[]{
 																							new Point(225, 99),
																							new Point(275,93),
																							new Point(295, 108),
																							new Point(297, 168),
																							new Point(246, 175),
																							new Point(227, 156)												
 																						},
 	 																new Point(195,33), eSpeakerID.Subwoofer2, new Point(0,0))
 														}, new Point[]{new Point(351,201), new Point(351,183)}, false), 
											 new Floorplan("5", "Floorplans/5",
											 new Speaker[]{
															new Speaker(new Point(21, 382), 
																		new Point(21, 395), 
															new Point[]{
																			new Point(93,271),
																			new Point(155, 235),
																			new Point(220, 254),
																			new Point(229, 373),
																			new Point(172, 416),
																			new Point(108, 390)												
																		},
																		new Point(35, 249), eSpeakerID.LeftSurround),
															new Speaker(new Point(47, 185), 
																		new Point(47, 198), 
																		new Point[]{
																						new Point(99,144),
																						new Point(140, 133),
																						new Point(167, 146),
																						new Point(172, 216),
																						new Point(135, 229),
																						new Point(104, 216),
																					},
																		new Point(61, 52), eSpeakerID.Left),
															new Speaker(new Point(333, 166), 
																		new Point(333,179),
																		new Point[]{
																						new Point(380,102),
																						new Point(418, 102),
																						new Point(418, 174),
																						new Point(380, 172)												
																					},
																		new Point(347, 32), eSpeakerID.Center),
															new Speaker(new Point(727, 185),
																			new Point(727, 198), 
																			new Point[]{
																							new Point(635,143),
																							new Point(666,132),
																							new Point(704,143),
																							new Point(697,214),
																							new Point(667,229),
																							new Point(629,218),
																						},
																			new Point(741, 52), eSpeakerID.Right),
															new Speaker(new Point(750, 382), 
																		new Point(750, 395), 
	 																new Point[]{
																			new Point(582,256),
																			new Point(648,235),
																			new Point(709,271),
																			new Point(694,390),
																			new Point(629,416),
																			new Point(573,371)												
																		},
																		new Point(764, 249), eSpeakerID.RightSurround)
																	
										}, new Point(325,183), true),
											 new Floorplan("5.1", "Floorplans/5.1",
											 new Speaker[]{
															new Speaker(new Point(21, 382), 
																		new Point(21, 395), 
															new Point[]{
																			new Point(93,271),
																			new Point(155, 235),
																			new Point(220, 254),
																			new Point(229, 373),
																			new Point(172, 416),
																			new Point(108, 390)												
																		},
																		new Point(35, 249), eSpeakerID.LeftSurround),
															new Speaker(new Point(47, 185), 
																		new Point(47, 198), 
																		new Point[]{
																						new Point(99,144),
																						new Point(140, 133),
																						new Point(167, 146),
																						new Point(172, 216),
																						new Point(135, 229),
																						new Point(104, 216),
																					},
																		new Point(61, 52), eSpeakerID.Left),
															new Speaker(new Point(333, 166), 
																		new Point(333,179),
																		new Point[]{
																						new Point(380,102),
																						new Point(418, 102),
																						new Point(418, 174),
																						new Point(380, 172)												
																					},
																		new Point(347, 32), eSpeakerID.Center),
															new Speaker(new Point(468, 166), 
																		new Point(468,179),
															new Point[]{
																			new Point(516, 108),
																			new Point(539,91),
																			new Point(588,98),
																			new Point(584,153),
																			new Point(563,174),
																			new Point(514, 165)												
																		},
																		new Point(483,32), new Point(485,35), new Point(496,35), eSpeakerID.Subwoofer1, new Point(365,92)),
															new Speaker(new Point(727, 185),
																			new Point(727, 198), 
																			new Point[]{
																							new Point(635,143),
																							new Point(666,132),
																							new Point(704,143),
																							new Point(697,214),
																							new Point(667,229),
																							new Point(629,218),
																						},
																			new Point(741, 52), eSpeakerID.Right),
															new Speaker(new Point(750, 382), 
																		new Point(750, 395), 
	 																new Point[]{
																			new Point(582,256),
																			new Point(648,235),
																			new Point(709,271),
																			new Point(694,390),
																			new Point(629,416),
																			new Point(573,371)												
																		},
																		new Point(764, 249), eSpeakerID.RightSurround)
																	
															}, new Point(325,183), true),																							
											 new Floorplan("5.1 2xSub", "Floorplans/51_2Sub",
											 new Speaker[]{
															new Speaker(new Point(21, 382), 
																		new Point(21, 395), 
															new Point[]{
																			new Point(93,271),
																			new Point(155, 235),
																			new Point(220, 254),
																			new Point(229, 373),
																			new Point(172, 416),
																			new Point(108, 390)												
																		},
																		new Point(35, 249), eSpeakerID.LeftSurround),
															new Speaker(new Point(47, 185), 
																		new Point(47, 198), 
																		new Point[]{
																						new Point(99,144),
																						new Point(140, 133),
																						new Point(167, 146),
																						new Point(172, 216),
																						new Point(135, 229),
																						new Point(104, 216),
																					},
																		new Point(61, 52), eSpeakerID.Left),
															new Speaker(new Point(333, 166), 
																		new Point(333,179),
																		new Point[]{
																						new Point(380,102),
																						new Point(418, 102),
																						new Point(418, 174),
																						new Point(380, 172)												
																					},
																		new Point(347, 32), eSpeakerID.Center),
															new Speaker(new Point(468, 166), 
																		new Point(468,179),
															new Point[]{
																			new Point(516, 108),
																			new Point(539,91),
																			new Point(588,98),
																			new Point(584,153),
																			new Point(563,174),
																			new Point(514, 165)												
																		},
																		new Point(483,32), new Point(485,35), new Point(496,35), eSpeakerID.Subwoofer1,
																		new Point(0,0)),
															new Speaker(new Point(727, 185),
																			new Point(727, 198), 
																			new Point[]{
																							new Point(635,143),
																							new Point(666,132),
																							new Point(704,143),
																							new Point(697,214),
																							new Point(667,229),
																							new Point(629,218),
																						},
																			new Point(741, 52), eSpeakerID.Right),
															new Speaker(new Point(750, 382), 
																		new Point(750, 395), 
	 																new Point[]{
																			new Point(582,256),
																			new Point(648,235),
																			new Point(709,271),
																			new Point(694,390),
																			new Point(629,416),
																			new Point(573,371)												
																		},
																		new Point(764, 249), eSpeakerID.RightSurround),
															new Speaker(new Point(179, 166), 
																		new Point(179,179),
															new Point[]{
																			new Point(224, 99),
																			new Point(275,94),
																			new Point(295, 109),
																			new Point(295, 167),
																			new Point(247, 174),
																			new Point(227, 156)												
																		},
																		new Point(192,33), new Point(195,32), new Point(206,32), eSpeakerID.Subwoofer2,
																		new Point(0,0)),
																	
															}, new Point(325,183), true),
											 new Floorplan("Discrete6", "Floorplans/Discrete6",
											 new Speaker[]{
															new Speaker(new Point(136, 166), 
																		new Point(136, 179), 
															new Point[]{
																			new Point(179,103),
																			new Point(216, 103),
																			new Point(216, 173),
																			new Point(178, 173)												
																		},
																		new Point(150, 33), eSpeakerID.Left),
															new Speaker(new Point(236, 166), 
																		new Point(236, 179), 
																		new Point[]{
																						new Point(280,103),
																						new Point(316, 103),
																						new Point(316, 173),
																						new Point(279, 173)												
																					},
																		new Point(250, 33), eSpeakerID.LeftExtra),
															new Speaker(new Point(338, 166), 
																		new Point(338,179),
																		new Point[]{
																						new Point(381,103),
																						new Point(418, 103),
																						new Point(418, 173),
																						new Point(381, 173)												
																					},
																		new Point(352, 33), eSpeakerID.Center),
															new Speaker(new Point(531, 166), 
																		new Point(531,179),
															new Point[]{
																			new Point(481, 103),
																			new Point(519, 103),
																			new Point(519, 173),
																			new Point(481, 173)												
																		},
																		new Point(545, 33), eSpeakerID.RightExtra),
															new Speaker(new Point(631, 166), 
																		new Point(631, 179), 
															new Point[]{
																			new Point(581,103),
																			new Point(618, 103),
																			new Point(618, 173),
																			new Point(581, 173)												
																		},
																		new Point(645, 34), eSpeakerID.Right),
															new Speaker(new Point(303, 414), 
																		new Point(303, 427), 
																		new Point[]{
																						new Point(364,284),
																						new Point(447, 284),
																						new Point(455, 335),
																						new Point(450, 452),
																						new Point(360, 453),
																						new Point(355, 334)												
																					},
																		new Point(317, 281), eSpeakerID.CenterSurround)
																	
																	
																	
															}, new Point[]{new Point(351,201), new Point(351,183)}, false),
											 new Floorplan("6", "Floorplans/6",
											 new Speaker[]{
															new Speaker(new Point(21, 382), 
																		new Point(21, 395), 
															new Point[]{
																			new Point(92,269),
																			new Point(154, 235),
																			new Point(221, 254),
																			new Point(229, 372),
																			new Point(172, 418),
																			new Point(108, 391)												
																		},
																		new Point(32, 250), eSpeakerID.LeftSurround),
															new Speaker(new Point(47, 185), 
																		new Point(47, 198), 
																		new Point[]{
																						new Point(101,144),
																						new Point(138, 134),
																						new Point(166, 144),
																						new Point(172, 217),
																						new Point(135, 229),
																						new Point(107, 217),
																					},
																		new Point(61, 52), eSpeakerID.Left),
															new Speaker(new Point(333, 166), 
																		new Point(333,179),
																		new Point[]{
																						new Point(381,104),
																						new Point(418, 104),
																						new Point(418, 174),
																						new Point(381, 174)												
																					},
																		new Point(347, 32), eSpeakerID.Center),
															new Speaker(new Point(727, 185),
																			new Point(727, 198), 
																			new Point[]{
																							new Point(635,144),
																							new Point(667,132),
																							new Point(704,142),
																							new Point(695,214),
																			  				new Point(667,229),
																							new Point(631,218),
																						},
																			new Point(741, 52), eSpeakerID.Right),
															new Speaker(new Point(750, 382), 
																		new Point(750, 395), 
	 																new Point[]{
																			new Point(583,254),
																			new Point(649,235),
																			new Point(710,272),
																			new Point(695,393),
																			new Point(631,418),
																			new Point(573,372)												
																		},
																		new Point(764, 249), eSpeakerID.RightSurround),
															new Speaker(new Point(303, 414), 
																		new Point(303, 427), 
																		new Point[]{
																						new Point(363,286),
																						new Point(446, 284),
																						new Point(454, 336),
																						new Point(451, 452),
																						new Point(360, 454),
																						new Point(354, 333)												
																					},
																		new Point(317, 281), eSpeakerID.CenterSurround)
																	
															}, new Point[]{new Point(351,201), new Point(351,183)}, false),
											 new Floorplan("6.1", "Floorplans/61",
											 new Speaker[]{
															new Speaker(new Point(21, 382), 
																		new Point(21, 395), 
															new Point[]{
																			new Point(92,269),
																			new Point(154, 235),
																			new Point(221, 254),
																			new Point(229, 372),
																			new Point(172, 418),
																			new Point(108, 391)												
																		},
																		new Point(32, 250), eSpeakerID.LeftSurround),
															new Speaker(new Point(47, 185), 
																		new Point(47, 198), 
																		new Point[]{
																						new Point(101,144),
																						new Point(138, 134),
																						new Point(166, 144),
																						new Point(172, 217),
																						new Point(135, 229),
																						new Point(107, 217),
																					},
																		new Point(61, 52), eSpeakerID.Left),
															new Speaker(new Point(333, 166), 
																		new Point(333,179),
																		new Point[]{
																						new Point(381,104),
																						new Point(418, 104),
																						new Point(418, 174),
																						new Point(381, 174)												
																					},
																		new Point(347, 32), eSpeakerID.Center),
															new Speaker(new Point(468, 166), 
																		new Point(468, 179), 
																		new Point[]{
																						new Point(515, 108),
																						new Point(538, 92),
																						new Point(588, 99),
																						new Point(585, 153),
																						new Point(564,174),
																						new Point(515, 165)												
																					},
																		new Point(483,32), new Point(485,35), new Point(496,35), eSpeakerID.Subwoofer1, new Point(0,0)),
															new Speaker(new Point(727, 185),
																			new Point(727, 198), 
																			new Point[]{
																							new Point(635,144),
																							new Point(666,132),
																							new Point(703,143),
																							new Point(695,214),
																							new Point(666,229),
																							new Point(631,218),
																						},
																			new Point(741, 52), eSpeakerID.Right),
															new Speaker(new Point(750, 382), 
																		new Point(750, 395), 
	 																new Point[]{
																			new Point(583,254),
																			new Point(649,235),
																			new Point(710,272),
																			new Point(695,393),
																			new Point(631,418),
																			new Point(573,372)												
																		},
																		new Point(764, 249), eSpeakerID.RightSurround),
															new Speaker(new Point(303, 414), 
																		new Point(303, 427), 
																		new Point[]{
																						new Point(363,286),
																						new Point(446, 284),
																						new Point(454, 336),
																						new Point(451, 452),
																						new Point(360, 454),
																						new Point(354, 333)												
																					},
																		new Point(317, 281), eSpeakerID.CenterSurround)
															}, new Point[]{new Point(351,201), new Point(351,183)}, false),
											 new Floorplan("6.1 2xSub", "Floorplans/61_2Sub",
											 new Speaker[]{
															new Speaker(new Point(21, 382), 
																		new Point(21, 395), 
															new Point[]{
																			new Point(92,269),
																			new Point(154, 235),
																			new Point(221, 254),
																			new Point(229, 372),
																			new Point(172, 418),
																			new Point(108, 391)												
																		},
																		new Point(32, 250), eSpeakerID.LeftSurround),
															new Speaker(new Point(47, 185), 
																		new Point(47, 198), 
																		new Point[]{
																						new Point(101,144),
																						new Point(138, 134),
																						new Point(166, 144),
																						new Point(172, 217),
																						new Point(135, 229),
																						new Point(107, 217),
																					},
																		new Point(61, 52), eSpeakerID.Left),
															new Speaker(new Point(333, 166), 
																		new Point(333,179),
																		new Point[]{
																						new Point(381,104),
																						new Point(418, 104),
																						new Point(418, 174),
																						new Point(381, 174)												
																					},
																		new Point(347, 32), eSpeakerID.Center),
															new Speaker(new Point(468, 166), 
																		new Point(468, 179), 
															new Point[]{
																			new Point(515, 108),
																			new Point(538, 92),
																			new Point(588, 99),
																			new Point(585, 153),
																			new Point(564,174),
																			new Point(515, 165)												
																		},
																		new Point(483,32), new Point(485,35), new Point(496,35), eSpeakerID.Subwoofer1, new Point(0,0)),
															new Speaker(new Point(727, 185),
																			new Point(727, 198), 
																			new Point[]{
																							new Point(635,144),
																							new Point(666,132),
																							new Point(703,143),
																							new Point(695,214),
																							new Point(666,229),
																							new Point(631,218),
																						},
																			new Point(741, 52), eSpeakerID.Right),
															new Speaker(new Point(750, 382), 
																		new Point(750, 395), 
	 																new Point[]{
																			new Point(583,254),
																			new Point(649,235),
																			new Point(710,272),
																			new Point(695,393),
																			new Point(631,418),
																			new Point(573,372)												
																		},
																		new Point(764, 249), eSpeakerID.RightSurround),
															new Speaker(new Point(179, 166), 
																		new Point(179,179),
															new Point[]{
																			new Point(226,98),
																			new Point(276,95),
																			new Point(296, 108),
																			new Point(296, 169),
																			new Point(247, 175),
																			new Point(229, 156)												
																		},
																		new Point(192,33), new Point(195,32), new Point(206,32), eSpeakerID.Subwoofer2,
																		new Point(0,0)),
															new Speaker(new Point(303, 414), 
																		new Point(303, 427), 
															new Point[]{
																			new Point(363,286),
																			new Point(446, 284),
																			new Point(454, 336),
																			new Point(451, 452),
																			new Point(360, 454),
																			new Point(354, 333)												
																		},
																		new Point(317, 281), eSpeakerID.CenterSurround)
															}, new Point[]{new Point(351,201), new Point(351,183)}, false),
											 new Floorplan("SDDS 7.0", "Floorplans/7",
											 new Speaker[]{
											 				new Speaker(new Point(9, 262), 
																		new Point(9,275),
															new Point[]{
																			new Point(0,295),
																			new Point(36,295),
																			new Point(41,301),
																			new Point(41,407),
																			new Point(18,430),
																			new Point(0,430)
																										
																		},
 	 																new Point(23,129), eSpeakerID.LeftSurround),
															new Speaker(new Point(80, 162), 
																		new Point(80,175),
															new Point[]{
																			new Point(65,194),
																			new Point(113,194),
																			new Point(116, 205),
																			new Point(116, 284),
																			new Point(64, 284),
																			new Point(64, 200)												
																		},
 	 																new Point(87,29), eSpeakerID.Left),
															new Speaker(new Point(177, 213),
																			new Point(177, 226), 
															new Point[]{
																			new Point(222,194),
																			new Point(272,194),
																			new Point(272, 287),
																			new Point(222, 287)												
																		},
  	 																new Point(191,80), eSpeakerID.LeftExtra),
															new Speaker(new Point(383, 162), 
																		new Point(383,175),
															new Point[]{
																			new Point(376, 196),
																			new Point(424,196),
																			new Point(424, 285),
																			new Point(373, 285)												
																		},
 	 																new Point(396,29), eSpeakerID.Center),
															new Speaker(new Point(589, 212), 
																		new Point(589,225), 
															new Point[]{
																			new Point(528,194),
																			new Point(577, 194),
																			new Point(577, 286),
																			new Point(526, 286)												
																		},
 	 																new Point(603,79), eSpeakerID.RightExtra),
															new Speaker(new Point(697, 162), 
																		new Point(697,175),
															new Point[]{
																			new Point(690,196),
																			new Point(738, 196),
																			new Point(738, 286),
																			new Point(687, 286)												
																		},
 	 																new Point(711,29), eSpeakerID.Right),
															new Speaker(new Point(758, 261), 
																		new Point(758,274),
															new Point[]{
																			new Point(799,295),
																			new Point(765,295),
																			new Point(759, 407),
																			new Point(787, 430),
																			new Point(799, 430),
																		},
 	 																new Point(772,128), eSpeakerID.RightSurround)
											  }, new Point(325,278), true),
											 new Floorplan("SDDS 7.1", "Floorplans/SDDS71",
											 new Speaker[]{
											 				new Speaker(new Point(9, 262), 
																		new Point(9,275),
															new Point[]{
																			new Point(0,295),
																			new Point(36,295),
																			new Point(41,301),
																			new Point(41,407),
																			new Point(18,430),
																			new Point(0,430)
																		},
 	 																new Point(23,129), eSpeakerID.LeftSurround),
															new Speaker(new Point(73, 162), 
																		new Point(73,175),
															new Point[]{
																			new Point(65,194),
																			new Point(113,194),
																			new Point(116, 205),
																			new Point(116, 284),
																			new Point(64, 284),
																			new Point(64, 200)
																		},
 	 																new Point(87,29), eSpeakerID.Left),
															new Speaker(new Point(177, 213),
																			new Point(177, 226), 
															new Point[]{
																			new Point(222,194),
																			new Point(272,194),
																			new Point(272, 287),
																			new Point(222, 287)
																		},
  	 																new Point(191,80), eSpeakerID.LeftExtra),
															new Speaker(new Point(250, 163), 
																		new Point(250,175),
															new Point[]{
																			new Point(298,128),
																			new Point(350,130),
																			new Point(355, 139),
																			new Point(355, 203),
																			new Point(294, 205),
																			new Point(292, 136)
																		},
																		new Point(261,28), new Point(261,28), new Point(272,28), eSpeakerID.Subwoofer1,
																		new Point(0,0)),
															new Speaker(new Point(383, 162), 
																		new Point(383,175),
															new Point[]{
																			new Point(376, 196),
																			new Point(424,196),
																			new Point(424, 285),
																			new Point(373, 285)
																		},
 	 																new Point(396,29), eSpeakerID.Center),
															new Speaker(new Point(589, 212), 
																		new Point(589,225), 
															new Point[]{
																			new Point(528,194),
																			new Point(577, 194),
																			new Point(577, 286),
																			new Point(526, 286)
																		},
 	 																new Point(603,79), eSpeakerID.RightExtra),
															new Speaker(new Point(697, 162), 
																		new Point(697,175),
															new Point[]{
																			new Point(690,196),
																			new Point(738, 196),
																			new Point(738, 286),
																			new Point(687, 286)
																		},
 	 																new Point(711,29), eSpeakerID.Right),
															new Speaker(new Point(758, 261), 
																		new Point(758,274),
															new Point[]{
																			new Point(799,295),
																			new Point(765,295),
																			new Point(759, 407),
																			new Point(787, 430),
																			new Point(799, 430),
																		},
 	 																new Point(772,128), eSpeakerID.RightSurround)
											  }, new Point(325,278), true),
											 new Floorplan("SDDS 7.1 2xSub", "Floorplans/SDDS 71_2",
											 new Speaker[]{
											 				new Speaker(new Point(9, 262), 
																		new Point(9,275),
															new Point[]{
																			new Point(0,295),
																			new Point(36,295),
																			new Point(41,301),
																			new Point(41,407),
																			new Point(18,430),
																			new Point(0,430)
																		},
 	 																new Point(23,129), eSpeakerID.LeftSurround),
															new Speaker(new Point(73, 162), 
																		new Point(73,175),
															new Point[]{
																			new Point(65,194),
																			new Point(113,194),
																			new Point(116, 205),
																			new Point(116, 284),
																			new Point(64, 284),
																			new Point(64, 200)
																		},
 	 																new Point(87,29), eSpeakerID.Left),
															new Speaker(new Point(177, 213),
																			new Point(177, 226), 
															new Point[]{
																			new Point(222,194),
																			new Point(272,194),
																			new Point(272, 287),
																			new Point(222, 287)
																		},
  	 																new Point(191,80), eSpeakerID.LeftExtra),
															new Speaker(new Point(250, 163), 
																		new Point(250,175),
															new Point[]{
																			new Point(298,128),
																			new Point(350,130),
																			new Point(355, 139),
																			new Point(355, 203),
																			new Point(294, 205),
																			new Point(292, 136)
																		},
																		new Point(261,28), new Point(261,28), new Point(272,28), eSpeakerID.Subwoofer1,
																		new Point(0,0)),
															new Speaker(new Point(383, 162), 
																		new Point(383,175),
															new Point[]{
																			new Point(376, 196),
																			new Point(424,196),
																			new Point(424, 285),
																			new Point(373, 285)
																		},
 	 																new Point(396,29), eSpeakerID.Center),
															new Speaker(new Point(589, 212), 
																		new Point(589,225), 
															new Point[]{
																			new Point(528,194),
																			new Point(577, 194),
																			new Point(577, 286),
																			new Point(526, 286)
																		},
 	 																new Point(603,79), eSpeakerID.RightExtra),
															new Speaker(new Point(697, 162), 
																		new Point(697,175),
															new Point[]{
																			new Point(690,196),
																			new Point(738, 196),
																			new Point(738, 286),
																			new Point(687, 286)
																		},
 	 																new Point(711,29), eSpeakerID.Right),
															new Speaker(new Point(758, 261), 
																		new Point(758,274),
															new Point[]{
																			new Point(799,295),
																			new Point(765,295),
																			new Point(759, 407),
																			new Point(787, 430),
																			new Point(799, 430),
																		},
 	 																new Point(772,128), eSpeakerID.RightSurround),
															new Speaker(new Point(527, 162), 
																		new Point(527,174),
															new Point[]{
																			new Point(446,130),
																			new Point(510,130),
																			new Point(510, 208),
																			new Point(446, 208)
																		},
																		new Point(542,28), new Point(542,28), new Point(563,28), eSpeakerID.Subwoofer2,
																		new Point(0,0))
											  }, new Point(325,278), true),
											 new Floorplan("8", "Floorplans/8",
											 new Speaker[]{
															new Speaker(new Point(11, 418), 
																		new Point(11, 431), 
															new Point[]{
																			new Point(95,270),
																			new Point(155, 235),
																			new Point(221, 253),
																			new Point(230, 372),
																			new Point(174, 417),
																			new Point(109, 391)
																		},
																		new Point(25, 285), eSpeakerID.LeftSurround),
															new Speaker(new Point(8, 191), 
																		new Point(8, 204), 
															new Point[]{
																			new Point(53,169),
																			new Point(123, 170),
																			new Point(127, 177),
																			new Point(137, 244),
																			new Point(95, 267),
																			new Point(95, 277),
																			new Point(60, 277),
																			new Point(44, 190)
																		},
																		new Point(22, 58), eSpeakerID.LeftExtra),
															new Speaker(new Point(178, 166), 
																		new Point(178, 179), 
															new Point[]{
																			new Point(98,144),
																			new Point(137, 134),
																			new Point(167, 144),
																			new Point(172, 216),
																			new Point(137, 228),
																			new Point(127, 169),
																			new Point(102, 169)
																		},
																		new Point(192, 33), eSpeakerID.Left),
															new Speaker(new Point(333, 166), 
																		new Point(333,179),
															new Point[]{
																			new Point(381,104),
																			new Point(419, 104),
																			new Point(419, 174),
																			new Point(381, 174)
																		},
																		new Point(347, 33), eSpeakerID.Center),
															new Speaker(new Point(592, 167), 
																		new Point(592, 180), 
															new Point[]{
																			new Point(635,142),
																			new Point(666,132),
																			new Point(703,142),
																			new Point(701,169),
																			new Point(678,169),
																			new Point(673,174),
																			new Point(666,228),
																			new Point(629,215)
																		},
																		new Point(606, 34), eSpeakerID.Right),
															new Speaker(new Point(759, 191), 
																		new Point(759, 204), 
															new Point[]{
																			new Point(735,169),
																			new Point(754,188),
																			new Point(743,277),
																			new Point(710,277),
																			new Point(710,270),
																			new Point(666,244),
																			new Point(673,174),
																			new Point(678,169)
																		},
																		new Point(773, 58), eSpeakerID.RightExtra),
															new Speaker(new Point(759, 418), 
																		new Point(759, 431), 
															new Point[]{
																			new Point(583,254),
																			new Point(649,235),
																			new Point(710,270),
																			new Point(694,391),
																			new Point(573,373)
																		},
																		new Point(773, 285), eSpeakerID.RightSurround),
															new Speaker(new Point(303, 414), 
																		new Point(303, 427), 
															new Point[]{
																			new Point(361,284),
																			new Point(446, 284),
																			new Point(454, 335),
																			new Point(449, 451),
																			new Point(360, 452),
																			new Point(355, 334)
																		},
																		new Point(317, 281), eSpeakerID.CenterSurround)
															}, new Point[]{new Point(351,201), new Point(351,183)}, false),
											 new Floorplan("8 Sub", "Floorplans/8_1",
											 new Speaker[]{
															new Speaker(new Point(11, 418), 
																		new Point(11, 431), 
															new Point[]{
																			new Point(95,270),
																			new Point(155, 235),
																			new Point(221, 253),
																			new Point(230, 372),
																			new Point(174, 417),
																			new Point(109, 391)
																		},
																		new Point(25, 285), eSpeakerID.LeftSurround),
															new Speaker(new Point(8, 191), 
																		new Point(8, 204), 
															new Point[]{
																			new Point(53,169),
																			new Point(123, 170),
																			new Point(127, 177),
																			new Point(137, 244),
																			new Point(95, 267),
																			new Point(95, 277),
																			new Point(60, 277),
																			new Point(44, 190)
																		},
																		new Point(22, 58), eSpeakerID.LeftExtra),
															new Speaker(new Point(178, 166), 
																		new Point(178, 179), 
															new Point[]{
																			new Point(98,144),
																			new Point(137, 134),
																			new Point(167, 144),
																			new Point(172, 216),
																			new Point(137, 228),
																			new Point(127, 169),
																			new Point(102, 169)
																		},
																		new Point(192, 33), eSpeakerID.Left),
															new Speaker(new Point(333, 166), 
																		new Point(333,179),
															new Point[]{
																			new Point(381,104),
																			new Point(419, 104),
																			new Point(419, 174),
																			new Point(381, 174)
																		},
																		new Point(347, 33), eSpeakerID.Center),
															new Speaker(new Point(469, 165), 
																		new Point(469,178),
															new Point[]{
																			new Point(517, 107),
																			new Point(538,93),
																			new Point(587,97),
																			new Point(584,153),
																			new Point(564,174),
																			new Point(515, 165)
																		},
																		new Point(483,32), eSpeakerID.Subwoofer1),
															new Speaker(new Point(592, 167), 
																		new Point(592, 180), 
															new Point[]{
																			new Point(635,142),
																			new Point(666,132),
																			new Point(703,142),
																			new Point(701,169),
																			new Point(678,169),
																			new Point(673,174),
																			new Point(666,228),
																			new Point(629,215)
																		},
																		new Point(606, 34), eSpeakerID.Right),
															new Speaker(new Point(759, 191), 
																		new Point(759, 204), 
															new Point[]{
																			new Point(735,169),
																			new Point(754,188),
																			new Point(743,277),
																			new Point(710,277),
																			new Point(710,270),
																			new Point(666,244),
																			new Point(673,174),
																			new Point(678,169)
																		},
																		new Point(773, 58), eSpeakerID.RightExtra),
															new Speaker(new Point(759, 418), 
																		new Point(759, 431), 
															new Point[]{
																			new Point(583,254),
																			new Point(649,235),
																			new Point(710,270),
																			new Point(694,391),
																			new Point(573,373)
																		},
																		new Point(773, 285), eSpeakerID.RightSurround),
															new Speaker(new Point(303, 414), 
																		new Point(303, 427), 
															new Point[]{
																			new Point(361,284),
																			new Point(446, 284),
																			new Point(454, 335),
																			new Point(449, 451),
																			new Point(360, 452),
																			new Point(355, 334)
																		},
																		new Point(317, 281), eSpeakerID.CenterSurround)
															}, new Point[]{new Point(351,201), new Point(351,183)}, false),
											 new Floorplan("8 2xSub", "Floorplans/8_2",
											 new Speaker[]{
															new Speaker(new Point(11, 418), 
																		new Point(11, 431), 
															new Point[]{
																			new Point(95,270),
																			new Point(155, 235),
																			new Point(221, 253),
																			new Point(230, 372),
																			new Point(174, 417),
																			new Point(109, 391)
																		},
																		new Point(25, 285), eSpeakerID.LeftSurround),
															new Speaker(new Point(8, 191), 
																		new Point(8, 204), 
															new Point[]{
																			new Point(53,169),
																			new Point(123, 170),
																			new Point(127, 177),
																			new Point(137, 244),
																			new Point(95, 267),
																			new Point(95, 277),
																			new Point(60, 277),
																			new Point(44, 190)
																		},
																		new Point(22, 58), eSpeakerID.LeftExtra),
															new Speaker(new Point(178, 166), 
																		new Point(178, 179), 
															new Point[]{
																			new Point(98,144),
																			new Point(137, 134),
																			new Point(167, 144),
																			new Point(172, 216),
																			new Point(137, 228),
																			new Point(127, 169),
																			new Point(102, 169)
																		},
																		new Point(192, 33), eSpeakerID.Left),
															new Speaker(new Point(428, 166), 
																		new Point(428,179),
															new Point[]{
																			new Point(381,104),
																			new Point(419, 104),
																			new Point(419, 174),
																			new Point(381, 174)
																		},
																		new Point(442, 33), eSpeakerID.Center),
															new Speaker(new Point(475, 165), 
																		new Point(475,178),
															new Point[]{
																			new Point(517, 107),
																			new Point(538,93),
																			new Point(587,97),
																			new Point(584,153),
																			new Point(564,174),
																			new Point(515, 165)
																		},
																		new Point(489,32), eSpeakerID.Subwoofer1,
																		new Point(0,0)),
															new Speaker(new Point(592, 167), 
																		new Point(592, 180), 
															new Point[]{
																			new Point(635,142),
																			new Point(666,132),
																			new Point(703,142),
																			new Point(701,169),
																			new Point(678,169),
																			new Point(673,174),
																			new Point(666,228),
																			new Point(629,215)
																		},
																		new Point(606, 34), eSpeakerID.Right),
															new Speaker(new Point(759, 191), 
																		new Point(759, 204), 
															new Point[]{
																			new Point(735,169),
																			new Point(754,188),
																			new Point(743,277),
																			new Point(710,277),
																			new Point(710,270),
																			new Point(666,244),
																			new Point(673,174),
																			new Point(678,169)
																		},
																		new Point(773, 58), eSpeakerID.RightExtra),
															new Speaker(new Point(759, 418), 
																		new Point(759, 431), 
															new Point[]{
																			new Point(583,254),
																			new Point(649,235),
																			new Point(710,270),
																			new Point(694,391),
																			new Point(573,373)
																		},
																		new Point(773, 285), eSpeakerID.RightSurround),
															new Speaker(new Point(303, 414), 
																		new Point(303, 427), 
															new Point[]{
																			new Point(361,284),
																			new Point(446, 284),
																			new Point(454, 335),
																			new Point(449, 451),
																			new Point(360, 452),
																			new Point(355, 334)
																		},
																		new Point(317, 281), eSpeakerID.CenterSurround),
															new Speaker(new Point(305, 166), 
																		new Point(305,179),
															new Point[]{
																			new Point(225, 99),
																			new Point(275,93),
																			new Point(295, 108),
																			new Point(297, 168),
																			new Point(246, 175),
																			new Point(227, 156)
																		},
																		new Point(319,33), eSpeakerID.Subwoofer2,
																		new Point(0,0))
															}, new Point[]{new Point(351,201), new Point(351,183)}, false)
 										};

			// Starts as an empty GraphicsPath so that drawing or hit-testing code that runs before
			// any path is built gets an empty path, not a null reference. GraphicsPath holds a
			// GDI+ handle and implements IDisposable. If this field is ever reassigned, the old
			// path keeps its handle until it is disposed or finalized.
			_PathData = new GraphicsPath();
			// -1 is never a valid array index, so it means "no active item". Code that uses this
			// value as an index must test for -1 first, or it gets an IndexOutOfRangeException. 0
			// cannot serve as the marker because it names a real first element.
			_ActiveIndex = -1;
			// Starts empty. ArrayList stores items as object, so every read needs a cast to the
			// real item type. A wrong cast fails only when it runs, not when the code compiles.
			_PathLabels = new ArrayList();
			// -1 means no floorplan has been chosen yet. The valid values are 0 to 26, and the
			// same number indexes both _Floorplans and _Configs, since the two arrays line up
			// entry by entry. Any code that reads _Floorplans[_CurrentFloorplan] before a
			// selection is made must check for -1 first.
			_CurrentFloorplan = -1;
			// Allocates ten slots, all null; no NodeTS objects are created here. Ten equals the
			// length of the largest _Configs entry, so the array has room for one element per
			// speaker position in every configuration. If a configuration with more than ten
			// speakers is ever added, this array and the two others sized 10 must grow with it.
			_Nodes = new NodeTS[10];
			// Ten flags, all false to start. The length matches _Nodes and _Forms, so the indices
			// 0 to 9 are valid in all three arrays.
			_GetAttributes = new bool[10];
			// Creates a default Preferences object before the controls are built, so code that
			// runs during InitializeComponent and reads _Prefs finds an instance and not null. Its
			// starting values are whatever the Preferences constructor sets.
			_Prefs = new Preferences();
			// Allocates five slots; the constructor fills indices 0 to 4 further down from the
			// Microphone, Neuter, Wireframe, Male and Female head resources, in that order. A
			// resource that is missing leaves its slot null, so code that draws a head must allow
			// for a null entry.
			_Heads = new System.Drawing.Bitmap[5];
			// Uses the same five indices as _Heads. Slot i is loaded from the resource whose name
			// is the name for _Heads[i] with "SM" added, so one index chooses the same head at
			// either size.
			_HeadsSm = new System.Drawing.Bitmap[5];
			// Starts as an empty, untyped list; items must be cast when they are read back.
			_SVUpdateList = new ArrayList();
			// Fourteen bytes, all zero, so each value stays in the range 0 to 255. The array is
			// allocated once here; code that writes values changes the elements rather than
			// replacing the array.
			_MeterVals = new byte[14];
			// Four null slots. This constructor does not load them, so they stay null until other
			// code assigns them, and drawing code must not assume they are set.
			_MeterBackground = new System.Drawing.Bitmap[4];
			// Five null slots. As with _MeterBackground, nothing here fills them.
			_MeterLeds = new System.Drawing.Bitmap[5];
			// Starts true, so the form begins in the "valid" state before any configuration has
			// been checked.
			_ValidConfig = true;
			// The state machine starts at RMC_uncalibrated. Any other state has to be reached
			// through later transitions, not set here.
			_rmc_state = RMC_state.RMC_uncalibrated;
			// A fixed table of four ints, read by index: index 0 is 101, index 1 is 99, index 2 is
			// 157 and index 3 is 397. Any index outside 0 to 3 throws.
			_FullSizes = new int[] {101, 99, 157, 397};
			// Ten null Form slots, the same size as _Nodes. No child forms are created here; each
			// slot stays null until code assigns a form to it.
			_Forms = new System.Windows.Forms.Form[10];

			// Runs the designer-generated setup that creates and lays out the controls. It must
			// stay after the field setup above, because any event or property setter it triggers
			// may read those fields. It must stay before the tooltip setup below, so the controls
			// exist by the time tooltips can be attached to them.
			InitializeComponent();

			// Gives the form a new Container. This assignment replaces whatever
			// InitializeComponent may have stored in the same field.
			components = new System.ComponentModel.Container();
			// Passing the container to the ToolTip constructor adds the tooltip to it. As a
			// result, disposing the container also disposes the tooltip.
			_ToolTip = new System.Windows.Forms.ToolTip(components);
			// The value is in milliseconds: a tooltip stays visible for 3 seconds while the
			// pointer rests on a control, then hides.
			_ToolTip.AutoPopDelay = 3000;
			// The pointer must rest on a control for 500 milliseconds before its tooltip first
			// appears.
			_ToolTip.InitialDelay = 500;
			// When the pointer moves from one control to another, the next tooltip appears after
			// 500 milliseconds, the same as the first delay.
			_ToolTip.ReshowDelay = 500;
			// A single assembly reference serves all eleven resource reads below.
			System.Reflection.Assembly _assembly;
			// One stream variable is reused for every image. Each block closes it before the next
			// GetManifestResourceStream call overwrites it.
			System.IO.Stream _imageStream;
 			// Returns the assembly that contains this code. The resource names below must
 			// therefore be embedded in that same assembly, not in a satellite or a referenced
 			// library.
 			_assembly = System.Reflection.Assembly.GetExecutingAssembly(); 
 			// A manifest resource name is built from the default namespace, the folder path with
 			// dots in place of slashes, and the file name. A lookup is case-sensitive, and a name
 			// that does not match returns null rather than throwing. This is head index 0,
 			// Microphone.
 			_imageStream = _assembly.GetManifestResourceStream("TELTANEX.DRADETIA.TSeries.Images.HeadMicrophone.png"); 
 			// A null stream means the resource is missing, and then _Heads[0] simply stays null.
 			// The form still opens, only without this image.
 			if (_imageStream != null) 
 			{ 
 				 // Image.FromStream throws ArgumentException on data that is not a valid image,
 				 // and that exception ends construction of the form. The image is copied into a new
 				 // Bitmap while the stream is open, as GDI+ may read the stream again later.
 				 _Heads[0] = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(_imageStream)); 
  				// The stream is closed once the copy exists. This line runs only if the lines
  				// above did not throw, since an exception leaves the block first.
  				_imageStream.Close(); 
  			} 
  
 			// Head index 1, Neuter, is read the same way. Its small version goes to _HeadsSm[1]
 			// further down.
 			_imageStream = _assembly.GetManifestResourceStream("TELTANEX.DRADETIA.TSeries.Images.HeadNeuter.png"); 
 			// If the stream is null, slot 1 stays null and loading carries on with the next image.
 			if (_imageStream != null) 
 			{ 
 				 // Copying into a new Bitmap gives _Heads[1] its own pixel data, separate from the
 				 // stream closed on the next line.
 				 _Heads[1] = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(_imageStream)); 
  				// Closing here, before the next lookup reuses the variable, makes sure no two
  				// resource streams are open at once.
  				_imageStream.Close(); 
  			} 
  
 			// Head index 2, Wireframe. The order of these blocks fixes which picture each index
 			// shows, so reordering them changes which head a stored index selects.
 			_imageStream = _assembly.GetManifestResourceStream("TELTANEX.DRADETIA.TSeries.Images.HeadWireframe.png"); 
 			// A missing Wireframe resource leaves _Heads[2] null. The indices of the other heads
 			// do not shift, because every slot is assigned by its fixed number.
 			if (_imageStream != null) 
 			{ 
 				 // The Bitmap copy is stored at fixed index 2, matching the Wireframe position in
 				 // _HeadsSm.
 				 _Heads[2] = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(_imageStream)); 
  				// The stream is closed before it is reused for the Male head.
  				_imageStream.Close(); 
  			} 
  
 			// Head index 3, Male.
 			_imageStream = _assembly.GetManifestResourceStream("TELTANEX.DRADETIA.TSeries.Images.HeadMale.png"); 
 			// If the resource is missing, slot 3 stays null.
 			if (_imageStream != null) 
 			{ 
 				 // Stores the Male image at index 3; its small version goes to _HeadsSm[3].
 				 _Heads[3] = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(_imageStream)); 
  				// The stream is closed before the Female lookup.
  				_imageStream.Close(); 
  			} 
  
 			// Head index 4, Female, is the last of the five large heads, so after this block the
 			// whole _Heads array has been tried.
 			_imageStream = _assembly.GetManifestResourceStream("TELTANEX.DRADETIA.TSeries.Images.HeadFemale.png"); 
 			// If the resource is missing, slot 4 stays null.
 			if (_imageStream != null) 
 			{ 
 				 // Index 4 is the last valid slot in the five-element _Heads array; writing to
 				 // index 5 would throw.
 				 _Heads[4] = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(_imageStream)); 
  				// The stream is closed before the small heads are loaded.
  				_imageStream.Close(); 
  			} 
  
 			// The small-head set starts here in the same Microphone, Neuter, Wireframe, Male,
 			// Female order as the large set. The resource name is the large one with "SM" before
 			// the extension.
 			_imageStream = _assembly.GetManifestResourceStream("TELTANEX.DRADETIA.TSeries.Images.HeadMicrophoneSM.png"); 
 			// A missing small image leaves _HeadsSm[0] null even if _Heads[0] loaded, so the two
 			// arrays can differ in which slots are filled.
 			if (_imageStream != null) 
 			{ 
 				 // Copied in the same way as the large head, at the same index 0.
 				 _HeadsSm[0] = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(_imageStream)); 
  				// The stream is closed before the next small-head lookup.
  				_imageStream.Close(); 
  			} 
  
 			// Small head index 1, Neuter.
 			_imageStream = _assembly.GetManifestResourceStream("TELTANEX.DRADETIA.TSeries.Images.HeadNeuterSM.png"); 
 			// If the resource is missing, _HeadsSm[1] stays null.
 			if (_imageStream != null) 
 			{ 
 				 // Stored at index 1 to match _Heads[1].
 				 _HeadsSm[1] = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(_imageStream)); 
  				// The stream is closed before it is reused.
  				_imageStream.Close(); 
  			} 
  
 			// Small head index 2, Wireframe.
 			_imageStream = _assembly.GetManifestResourceStream("TELTANEX.DRADETIA.TSeries.Images.HeadWireframeSM.png"); 
 			// If the resource is missing, _HeadsSm[2] stays null.
 			if (_imageStream != null) 
 			{ 
 				 // Stored at index 2 to match _Heads[2].
 				 _HeadsSm[2] = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(_imageStream)); 
  				// The stream is closed before it is reused.
  				_imageStream.Close(); 
  			} 
  
 			// Small head index 3, Male.
 			_imageStream = _assembly.GetManifestResourceStream("TELTANEX.DRADETIA.TSeries.Images.HeadMaleSM.png"); 
 			// If the resource is missing, _HeadsSm[3] stays null.
 			if (_imageStream != null) 
 			{ 
 				 // Stored at index 3 to match _Heads[3].
 				 _HeadsSm[3] = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(_imageStream)); 
  				// The stream is closed before it is reused.
  				_imageStream.Close(); 
  			} 
  
 			// Small head index 4, Female, is the last slot of _HeadsSm.
 			_imageStream = _assembly.GetManifestResourceStream("TELTANEX.DRADETIA.TSeries.Images.HeadFemaleSM.png"); 
 			// If the resource is missing, _HeadsSm[4] stays null.
 			if (_imageStream != null) 
 			{ 
 				 // Stored at index 4 to match _Heads[4]. After this, both five-slot arrays have
 				 // been tried in full.
 				 _HeadsSm[4] = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(_imageStream)); 
  				// The stream is closed before the alert image is read.
  				_imageStream.Close(); 
  			} 
  
 			// The alert image goes into a single field rather than an array slot, and it is the
 			// last resource this constructor reads.
 			_imageStream = _assembly.GetManifestResourceStream("TELTANEX.DRADETIA.TSeries.Images.Alert92.png"); 
 			// If the resource is missing, _Alert is not assigned here and keeps the value it
 			// already had.
 			if (_imageStream != null) 
 			{ 
 				 // Copied into a new Bitmap in the same way as the head images, so _Alert does not
 				 // depend on the stream after it is closed.
 				 _Alert = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(_imageStream)); 
  				// This closes the last stream the constructor opens, so no resource stream stays
  				// open once construction ends.
  				_imageStream.Close(); 
  			} 
		}
 	}
}
