/*
 * Declares the nested types the form works with: saved preferences, speaker screen geometry,
 * floorplans that order their speakers, and the enums and delegates shared across the form. A
 * Floorplan is built from Speaker objects and reorders them by speaker ID when it is constructed,
 * so Speakers comes back in ID order. The limiter handler at the end writes five values into a
 * node's local state-variable tree and sends each one out through UpdateSV.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using TELTANEX.VALRIBEX.Networking;
using TELTANEX.VALRIBEX.Storage;

namespace TELTANEX.DRADETIA.TSeries
{
	public partial class TSeriesApp : System.Windows.Forms.Form
	{
        /// <summary>
        /// Marked [Serializable], so serializers that honour the attribute can persist it as one
        /// object; every field has a default, so a new instance starts from known values.
        /// </summary>
        [Serializable]
		public class Preferences
		{
			public Point _WindowLocation = new Point(0,0);
			public Point _OptionsPos = new Point(0,0);
			public Point _MetersPos = new Point(0,0);
			public Point _RMCPos = new Point(0,0);
			/// <summary>
			/// Four flags, with only the first set by default.
			/// </summary>
			public bool[] _Open = new bool[]{true,false,false,false};
			public TSeriesApp.eTheames _CurrentTheame = TSeriesApp.eTheames.Sky;
			public bool _DemoMode = false;
			public bool _ShowSpeakerInfo = false;
			public eUnits _DelayUnits = TSeriesApp.eUnits.Feet;
			public eListener _Listener = eListener.Wire;
            public UInt32 _ConnectTimeOut = 30;
		}

		/// <summary>
		/// Holds fixed screen points for one speaker's controls and its region outline, plus the
		/// speaker ID it stands for; nothing can change them after construction.
		/// </summary>
		public class Speaker
		{
			private System.Drawing.Point _Solo;
			private System.Drawing.Point _Mute;
			private System.Drawing.Point[] _Region;
			private System.Drawing.Point _SPL;
			private System.Drawing.Point _LFE;
			private System.Drawing.Point _BM;
			private TSeriesApp.eSpeakerID _Def;
			private System.Drawing.Point _anim;

			public Speaker(System.Drawing.Point solo, System.Drawing.Point mute, System.Drawing.Point[] region, System.Drawing.Point spl, System.Drawing.Point lfe, System.Drawing.Point bm, TSeriesApp.eSpeakerID def, System.Drawing.Point anim)
			{
				_Solo = solo;
				_Mute = mute;
				_Region = region;
				_SPL = spl;
				_LFE = lfe;
				_BM = bm;
				_Def = def;
				_anim = anim;
			}

			/// <summary>
			/// The shorter constructors leave LFE and BM, and in the five-argument form also Anim,
			/// at the default Point of (0,0).
			/// </summary>
			public Speaker(System.Drawing.Point solo, System.Drawing.Point mute, System.Drawing.Point[] region, System.Drawing.Point spl, TSeriesApp.eSpeakerID def, System.Drawing.Point anim)
			{
				_Solo = solo;
				_Mute = mute;
				_Region = region;
				_SPL = spl;
				_Def = def;
				_anim = anim;
			}

			public Speaker(System.Drawing.Point solo, System.Drawing.Point mute, System.Drawing.Point[] region, System.Drawing.Point spl, TSeriesApp.eSpeakerID def)
			{
				_Solo = solo;
				_Mute = mute;
				_Region = region;
				_SPL = spl;
				_Def = def;
			}

			public System.Drawing.Point Solo
			{
				get { return _Solo; }
			}

			public System.Drawing.Point Mute
			{
				get { return _Mute; }
			}

			public System.Drawing.Point[] Region
			{
				get { return _Region; }
			}

			public System.Drawing.Point SPL
			{
				get { return _SPL; }
			}

			public System.Drawing.Point LFE
			{
				get { return _LFE; }
			}

			public System.Drawing.Point BM
			{
				get { return _BM; }
			}

			public TSeriesApp.eSpeakerID Def
			{
				get { return _Def; }
			}

			public System.Drawing.Point Anim
			{
				get { return _anim; }
			}
		}

		public class Floorplan
		{
			private TSeriesApp.Speaker[] _Speakers;
			private System.Drawing.Point[] _Head;
			private string _Name = "";
			private	string _Path = "";
			private	bool _NormalHead = true;

			/// <summary>
			/// A single head point is wrapped in a one-element array, so both constructors store
			/// Head as an array.
			/// </summary>
			public Floorplan(string name, string path, TSeriesApp.Speaker[] speakers, System.Drawing.Point head, bool normalhead)
			{
				_Name = name;
				_Path = path;
				_Speakers = speakers;
				_Head = new Point[]{head};
				_NormalHead = normalhead;
				SortSpeakers();
			}

			public Floorplan(string name, string path, TSeriesApp.Speaker[] speakers, Point[] heads, bool normalhead)
			{
				_Name = name;
				_Path = path;
				_Speakers = speakers;
				_Head = heads;
				_NormalHead = normalhead;
				SortSpeakers();
			}

			/// <summary>
			/// Rebuilds _Speakers in ascending eSpeakerID order, starting at Left (1): each pass
			/// takes the first speaker whose Def equals i, then i advances. For example, speakers
			/// defined as Center, Left, Subwoofer1 come out as Left, Center, Subwoofer1, and IDs
			/// with no speaker are skipped. An empty array leaves the loop after one pass, because
			/// j already equals the length of zero.
			/// </summary>
			private void SortSpeakers()
			{
				int i = (int)TSeriesApp.eSpeakerID.Left;
				int j = 0;

				Speaker []tempSpeakers = new Speaker[_Speakers.Length];

				do
				{
					foreach(Speaker curSpeaker in _Speakers)
					{
						if ((int)curSpeaker.Def == i)
						{
							tempSpeakers[j] = curSpeaker;
							j++;
							// break takes at most one speaker for each ID in a pass.
							break;
						}
					}

					i++;
				}
				while(j != _Speakers.Length);

				_Speakers = tempSpeakers;
			}

			public string Name
			{
				get { return _Name;}
			}

			public string Path
			{
				get {return _Path;}
			}

			public TSeriesApp.Speaker[] Speakers
			{
				get{ return _Speakers;}
			}

			public System.Drawing.Point[] Head
			{
				get{return _Head;}
			}

			public bool NormalHead
			{
				get { return _NormalHead; }
			}
		}

		public enum eListener
		{
			Mic,
			Neuter,
			Wire,
			Male,
			Female
		}

		public enum eUnits
		{
			Feet,
			Meters,
			MSec
		}

		public enum eTheames
		{
			Blue,
			Orange,
			Sky,
			White
		}

		public delegate void ConnectionInactiveHandler(UInt16 connection);
		public delegate void SvSetHandler(SV_DATA_VAL[] SVs, IQNetAddress Src);

		private static System.Threading.Mutex LSRMutexObj = null;

		/// <summary>
		/// Indexed by eSpeakerID value: entry 0 is "None" because the enum starts at Left = 1, so
		/// Subwoofer2 (10) maps to the last entry.
		/// </summary>
		public static string[] __SpeakerDescription = new string[] { "None",
																     "Left Front",
																     "Right Front",
																     "Center",
																     "Left Surround",
																     "Right Surround",
																     "Center Surround",
																     "Left Extra",
																     "Right Extra",
																     "Subwoofer 1",
																     "Subwoofer 2"};

		public enum RMC_state { RMC_disabled = 0, RMC_enabled, RMC_uncalibrated, RMC_BM_Invalid}
		public enum eSpeakerID
		{
			Left = 1,
			Right,
			Center,
			LeftSurround,
			RightSurround,
			CenterSurround,
			LeftExtra,
			RightExtra,
			Subwoofer1,
			Subwoofer2
		}

		#region hacktacular
		private class SVUpdate
		{
			public SV_DATA_VAL data;
			public UInt16 id;
			public UInt32 addr;
			public SVUpdate(SV_DATA_VAL d, UInt16 i, UInt32 a)
			{ data = d; id = i; addr = a; }
		}



        /// <summary>
        /// Expects limiter_vals to hold at least five entries, one for each state variable 0 to 4.
        /// Nodes is indexed by node address minus one, so address 1 uses slot 0. A missing node
        /// skips only the local write; the update is still sent.
        /// </summary>
        public void Limiter1_changed(int[] limiter_vals, Node the_node)
          {
              // Each value goes out as UBYTE through a byte cast, which in the default unchecked
              // context keeps only the low eight bits, so 300 would be sent as 44.
              for (ushort SV_id = 0; SV_id < 5; SV_id++)
              {
                  //Update Local SV's
                  if(Nodes[the_node.Address-1] != null)
                     Nodes[the_node.Address - 1].VirtualDevices[1].Objects[0xBEEF0B].StateVariables[SV_id].Value = limiter_vals[SV_id];

                  //Send out updates.
                  SV_DATA_VAL val = new SV_DATA_VAL(SV_id, eSvValueTypes.UBYTE, (byte)limiter_vals[SV_id]);
                  // The sent id is 0xBEEF0B with b3 set to the ObjectStates virtual device, while
                  // the local lookup uses the plain 0xBEEF0B key.
                  FourByte id = new FourByte(0xBEEF0B);
                  id.b3 = (byte)IQAddressType.ObjectStates;
                  UpdateSV(val, the_node.Address, id.uval);
              }

          }

		#endregion // End Hack
    }
}
