/*
 * Applies incoming state-variable updates from networked nodes to local per-node models and
 * refreshes the open forms and panels that show them. Each Process_CFX_xx handler takes one batch
 * of values for one object (0xBEEF00, 01, 04, 0A, 0D, 0E or 0F), stores each value in the matching
 * object of virtual device 1, and then calls the update method for that setting on the affected
 * forms. Source nodes are numbered from 1, so node N uses index N-1 in both _Nodes and _Forms,
 * which run in parallel. HandleCustomMessage handles meter frames and the RMC start-up state, and
 * switches the main window in and out of RMCMode. The rest of the file keeps the panel layout in
 * step with _Prefs._Open and pushes EQ and preset changes back to the network.
 */
namespace TELTANEX.DRADETIA.TSeries
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using TELTANEX.VALRIBEX.Networking;
	using TELTANEX.VALRIBEX.Storage;
	using Object = TELTANEX.VALRIBEX.Storage.Object;

	public partial class TSeriesApp : Form
	{
		#region Message Processing Dispatch

		/// <summary>
		/// Handles object 0xBEEF00 values by ID. Null entries in the batch are skipped. Some IDs
		/// are stored only on node 0 or on nodes 8 and 9, whichever node sent them; the others go
		/// to the sending node.
		/// </summary>
		private void Process_CFX_00(SV_DATA_VAL[] SVs, IQNetAddress Src)
		{
			foreach(SV_DATA_VAL Val in SVs)
			{
				if(Val != null)
				{
					//for the source
					if(Val.ID == 0 )
					{
						// The source selection is stored on node 0 only, whichever node sent it.
						// Every Sub form then recomputes its BM on/off display from node 0.
						Source.InputChanged(Val.Val);
						_source = Val.Val;

						//update all subs bm offsets to account for new source
						if(_Nodes[0] != null)
							_Nodes[0].VirtualDevices[1].Objects[0xBEEF00].StateVariables[Val.ID].Value = Val.Val;

						for(int x=0; x<(_Nodes.Length); x++)
						{
							if(_Forms[x] != null && _Forms[x].Name == "Sub")
							{
								((Sub)(_Forms[x])).UpdateBMOnOff(_Nodes[0]);
							}
						}
					}

						//for the volume
					else if(Val.ID == 1)
					{
						// Volume only updates the display; no state variable is written for it.
						Volume.VolumeChanged(Val.Val);
					}

						//user override (master falc2)
					else if(Val.ID == 2)
					{
						// Src.node is 1-based, so a value from node 3 lands in _Nodes[2] and
						// refreshes _Forms[2].
						if(_Nodes[Src.node - 1] != null)
						{
							StateVariable SV =
								_Nodes[Src.node - 1].VirtualDevices[1].Objects[0xBEEF00].StateVariables[Val.ID];
							if(SV != null)
								SV.Value = Val.Val;
						}
						if(_Forms[Src.node - 1] != null)
						{
							if(_Forms[Src.node - 1].Name == "Spkr")
							{
								((Spkr)(_Forms[Src.node - 1])).UpdateRMCLevel(_Nodes[Src.node - 1]);
							}
							else if(_Forms[Src.node - 1].Name == "Sub")
							{
								((Sub)(_Forms[Src.node - 1])).UpdateRMCLevel(_Nodes[Src.node - 1]);
							}
						}
					}

						//disable the RMC...currently not used
					else if(Val.ID >= 3 && Val.ID <= 4)
					{
						// ID 3 is accepted but ignored; only ID 4 reaches the display, as a dim
						// change.
						if(Val.ID == 4)
						{
							Volume.DimChanged(Val.Val);
						}
					}

						//for the digital input assignment
					else if(Val.ID == 5)
					{
						if(_Nodes[Src.node - 1] != null)
						{
							StateVariable SV =
								_Nodes[Src.node - 1].VirtualDevices[1].Objects[0xBEEF00].StateVariables[Val.ID];
							if(SV != null)
								SV.Value = Val.Val;

							if(_Forms[Src.node-1] != null)
							{
								if(_Forms[Src.node - 1].Name == "Sub")
								{
									((Sub)(_Forms[Src.node - 1])).UpdateDigitalInputAssignment(
										_Nodes[Src.node-1]);
								}
							}
						}
					}

						// LFE gain
					else if (Val.ID == 10)
					{
						if (_Nodes[Src.node - 1] != null)
						{
							StateVariable SV =
								_Nodes[Src.node - 1].VirtualDevices[1].Objects[0xBEEF00].StateVariables[Val.ID];
							if(SV != null)
								SV.Value = Val.Val;

							if (_Forms[Src.node-1] != null)
							{
								if(_Forms[Src.node - 1].Name == "Sub")
								{
									((Sub)(_Forms[Src.node - 1])).UpdateLFEGain(
										_Nodes[Src.node-1]);
								}
							}
						}
					}

						//aes trim
					else if (Val.ID == 11)
					{
						// Indexes 8 and 9 cover nodes 9 and 10, so this trim is written to both
						// sub nodes no matter which node sent it.
						for(int i=8;i<10;i++)
						{
							if(_Nodes[i] != null)
							{
								StateVariable SV =
									_Nodes[i].VirtualDevices[1].Objects[0xBEEF00].StateVariables[Val.ID];
								if(SV != null)
									SV.Value = Val.Val;
								if(_Forms[i] != null)
								{
									if(_Forms[i].Name == "Sub")
									{
										((Sub)(_Forms[i])).UpdateSubTrim(
											_Nodes[i]);
									}
								}
							}
						}
					}

						//input channel of rmc current and target
					else if(Val.ID == 12 || Val.ID == 13)
					{
						if(_Nodes[Src.node - 1] != null)
						{
							StateVariable SV =
								_Nodes[Src.node - 1].VirtualDevices[1].Objects[0xBEEF00].StateVariables[Val.ID];
							if(SV != null)
								SV.Value = Val.Val;

							if(_Forms[Src.node-1] != null)
							{
								if(_Forms[Src.node - 1].Name == "Sub")
								{
									((Sub)(_Forms[Src.node - 1])).UpdateInputChannel(
										_Nodes[Src.node-1]);
								}
							}
						}
					}

				}
			}
		}

		/// <summary>
		/// EQ settings are global, so each value is copied into object 0xBEEF01 on every non-null
		/// node before the shared EQ panel is updated.
		/// </summary>
		private void Process_CFX_01(SV_DATA_VAL[] SVs, IQNetAddress Src)
		{
			foreach(SV_DATA_VAL Val in SVs)
			{
				if(Val != null)
				{
					// update all state variables
					foreach(Node n in _Nodes)
					{
						if(n != null)
						{
							StateVariable SV = n.VirtualDevices[1].Objects[0xBEEF01].StateVariables[Val.ID];
							if(SV != null)
								SV.Value = Val.Val;
						}
					}

					// Now update the ones that affect the display
					if(Val.ID == 0)		// Bypass on/off
					{
						EQ.OnOffChanged(Val.Val);
					}
					else if(Val.ID == 6)		// HF Corner Freq
					{
						byte nVal = Val.Val;
						// The raw value is shifted down before display, so a raw 140 reaches
						// HFCornerChanged as 4.
						nVal -= 136;
						EQ.HFCornerChanged(nVal);
					}
					else if(Val.ID == 7)		// HF Gain
					{
						EQ.HFGainChanged(Val.Val);
					}
					else if(Val.ID == 3)		// LF Corner Freq
					{
						EQ.LFCornerChanged(Val.Val);
					}
					else if(Val.ID == 4)		// LF Gain
					{
						EQ.LFGainChanged(Val.Val);
					}
					// Runs once per non-null value, including IDs that changed no display field,
					// so the graph is redrawn after every value in the batch.
					EQ.UpdateGraph();
				}
			}


		}

		/// <summary>
		/// Forms 8 and 9 are cast to Sub without a name check. This handler relies on those two
		/// slots holding only Sub forms, or null.
		/// </summary>
		private void Process_CFX_04(SV_DATA_VAL[] SVs, IQNetAddress Src)
		{
			foreach(SV_DATA_VAL Val in SVs)
			{
				if(Val != null)
				{
					if(Val.ID == 0)
					{
						// The BM on/off value is always read from node 0, matching how
						// Process_CFX_00 refreshes BM on/off from node 0.
						if(_Nodes[0] != null)
						{
							StateVariable SV =
								_Nodes[0].VirtualDevices[1].Objects[0xBEEF04].StateVariables[0];
							if(SV != null)
								SV.Value = Val.Val;
							if(_Forms[8] != null)
								((Sub)(_Forms[8])).UpdateBMOnOff(_Nodes[0]);
							if(_Forms[9] != null)
								((Sub)(_Forms[9])).UpdateBMOnOff(_Nodes[0]);
						}
					}
					else if (Val.ID == 2)
					{
						if(_Nodes[Src.node - 1] != null)
						{
							StateVariable SV =
								_Nodes[Src.node - 1].VirtualDevices[1].Objects[0xBEEF04].StateVariables[Val.ID];
							if(SV != null)
								SV.Value = Val.Val;
							if(_Forms[8] != null)
								((Sub)(_Forms[8])).UpdateBMCrossover(
									_Nodes[Src.node-1]);
							if(_Forms[9] != null)
								((Sub)(_Forms[9])).UpdateBMCrossover(
									_Nodes[Src.node-1]);
						}

					}
				}
			}
		}

		/// <summary>
		/// Only ID 1 (polarity) is handled. Other IDs for object 0xBEEF0A are dropped without being
		/// stored.
		/// </summary>
		private void Process_CFX_0A(SV_DATA_VAL[] SVs, IQNetAddress Src)
		{
			foreach(SV_DATA_VAL Val in SVs)
			{
				if (Val != null)
				{
					if(Val.ID == 1)
					{
						if(_Nodes[Src.node - 1] != null)
						{
							StateVariable SV =
								_Nodes[Src.node - 1].VirtualDevices[1].Objects[0xBEEF0A].StateVariables[Val.ID];
							if(SV != null)
								SV.Value = Val.Val;

							if(_Forms[Src.node - 1] != null)
							{
								if(_Forms[Src.node - 1].Name == "Sub")
								{
									((Sub)(_Forms[Src.node - 1])).UpdatePolarity(_Nodes[Src.node - 1]);
								}
							}
						}
					}
				}
			}
		}

		private void Process_CFX_0D(SV_DATA_VAL[] SVs, IQNetAddress Src)
		{
			foreach(SV_DATA_VAL Val in SVs)
			{
				if(Val != null)
				{
					if(Val.ID >= 1 && Val.ID <= 10)
					{
						//for solos
						if(_Nodes[Src.node - 1] != null)
						{
							// The solo ID itself (1 to 10) is passed on as the channel number. The
							// sending node is checked only to see that it exists.
							SoloChanged(null, Val.ID, Val.Val);
						}
					}
					else if(Val.ID == 0)
					{
						//for mutes
						if(_Nodes[Src.node - 1] != null)
						{
							MuteChanged(null, _Nodes[Src.node - 1], Val.Val);
						}
					}
						//for rmc bypass state
					else if(Val.ID == 12)
					{
						if(_Nodes[Src.node-1] != null)
						{
							// The RMC bypass state is stored on every node, not only on the
							// sender, so each node's copy matches.
							for(int x=0; x<_Nodes.Length; x++)
							{
								if(_Nodes[x]!=null)
								{
									StateVariable SV =
										_Nodes[x].VirtualDevices[1].Objects[0xBEEF0D].StateVariables[Val.ID];
									if(SV != null)
										SV.Value = Val.Val;
								}
							}


							// Checking for RMC state.  Gray graph if ungrayed

							if(Val.Val < 4)
							{
								// Maps the raw value to _rmc_state: 0 disabled, 1 enabled, 2
								// uncalibrated, 3 BM invalid. A value of 4 or more throws before
								// any display is changed.
								if(Val.Val == 0)
								{
									_rmc_state = RMC_state.RMC_disabled;
								}
								else if(Val.Val == 1)
								{
									_rmc_state = RMC_state.RMC_enabled;
								}

								if(Val.Val == 2)
								{
									_rmc_state = RMC_state.RMC_uncalibrated;
								}
								else if(Val.Val == 3)
								{
									_rmc_state = RMC_state.RMC_BM_Invalid;
								}
							}
							else
							{
								throw(new Exception("RMC has delivered an invalid value.  Value should be between 0 and 3, but was" + Val.Val.ToString()));
							}

							// Changing IRMC display
							if(_rmc_state == RMC_state.RMC_disabled)
							{
								// Disabled and enabled leave the RMC bypass button unlocked,
								// showing bypass 1 and 0. Uncalibrated and BM invalid lock it with
								// bypass shown as 1.
								this.RMC.Bypass_locked = false;
								this.RMC.BypassChanged(1);
							}
							else if(_rmc_state == RMC_state.RMC_enabled)
							{
								this.RMC.Bypass_locked = false;
								this.RMC.BypassChanged(0);
							}
							else if(_rmc_state == RMC_state.RMC_uncalibrated)
							{
								this.RMC.Bypass_locked = true;
								this.RMC.BypassChanged(1);							}
							else if(_rmc_state == RMC_state.RMC_BM_Invalid)
							{
								this.RMC.Bypass_locked = true;
								this.RMC.BypassChanged(1);							}
						}
						// Every open Spkr and Sub form redraws from the sending node's model.
						// CheckRMCGraph then redraws them again from node 0.
						for(int i=0; i<_Nodes.Length; i++)
						{
							if(_Forms[i] != null)
							{
								if(_Forms[i].Name == "Spkr")
								{
									((Spkr)(_Forms[i])).UpdateGraph(_Nodes[Src.node-1]);
									((Spkr)(_Forms[i])).UpdateRMCState(_Nodes[Src.node-1]);
								}
								else if(_Forms[i].Name == "Sub")
								{
									((Sub)(_Forms[i])).UpdateGraph(_Nodes[Src.node-1]);
									((Sub)(_Forms[i])).UpdateRMCState(_Nodes[Src.node-1]);
								}
							}
						}
						CheckRMCGraph();
					}
					else if(Val.ID == 17)
					{
						// ID 17 is only stored. No form shows it here.
						StateVariable SV =
							_Nodes[Src.node - 1].VirtualDevices[1].Objects[0xBEEF0D].StateVariables[Val.ID];
						if(SV != null)
							SV.Value = Val.Val;
					}
					if(Val.ID == 18)
					{
						if(_Nodes[Src.node - 1] != null)
						{
							StateVariable SV =
								_Nodes[Src.node - 1].VirtualDevices[1].Objects[0xBEEF0D].StateVariables[Val.ID];
							if(SV != null)
								SV.Value = Val.Val;

							if(_Forms[Src.node - 1] != null)
							{
								if(_Forms[Src.node - 1].Name == "Sub")
								{
									((Sub)(_Forms[Src.node - 1])).UpdateRMCPolarity(_Nodes[Src.node - 1]);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Only ID 2 (LFE low-pass) is handled. It refreshes the two sub forms at indexes 8 and 9
		/// from the sender's model.
		/// </summary>
		private void Process_CFX_0E(SV_DATA_VAL[] SVs, IQNetAddress Src)
		{
			foreach(SV_DATA_VAL Val in SVs)
			{
				if(Val != null)
				{
					if(Val.ID == 2)
					{
						StateVariable SV =
							_Nodes[Src.node - 1].VirtualDevices[1].Objects[0xBEEF0E].StateVariables[Val.ID];
						if(SV != null)
							SV.Value = Val.Val;
						if(_Forms[8] != null)
							((Sub)(_Forms[8])).UpdateLFELowPass(_Nodes[Src.node-1]);
						if(_Forms[9] != null)
							((Sub)(_Forms[9])).UpdateLFELowPass(_Nodes[Src.node-1]);
					}
				}
			}
		}

		/// <summary>
		/// Every ID for object 0xBEEF0F is stored on the sender. Its form refreshes all AGC values
		/// together, and a non-Sub form gets a message box instead.
		/// </summary>
		private void Process_CFX_0F(SV_DATA_VAL[] SVs, IQNetAddress Src)
		{
			foreach(SV_DATA_VAL Val in SVs)
			{
				if(Val != null)
				{
					if(_Nodes[Src.node - 1] != null)
					{
						StateVariable SV =
							_Nodes[Src.node - 1].VirtualDevices[1].Objects[0xBEEF0F].StateVariables[Val.ID];
						if(SV != null)
							SV.Value = Val.Val;
					}

					if(_Forms[Src.node - 1] != null)
					{
						if(_Forms[Src.node - 1].Name == "Sub")
						{
							((Sub)(_Forms[Src.node - 1])).Update_AGC_Values(_Nodes[Src.node - 1]);
						}
						else
						{
							MessageBox.Show("AGC commands coming from a non-sub");
						}
					}
				}
			}
		}
		
		//update the rmc graph in all forms if necessary
		private void CheckRMCGraph()
		{
			//the var that saves if the graph should be gryed
			bool allInvalid = true;

			//check that all nodes are invalid
			foreach(Node n in _Nodes)
			{
				// The flag stays true unless some node's SysRMCStartState equals 2. With no nodes
				// at all it stays true.
				if(n != null)
				{
					if((byte)n.VirtualDevices[1].Objects[0xBEEF0D].StateVariables[(ushort)eTSStateVars.SysRMCStartState].Value == 2)
					{
							allInvalid = false;
							break;
					}
				}
			}

			//update all forms
			for(int x=0; x<_Nodes.Length; x++)
			{
				// Each Spkr and Sub form redraws from node 0, whichever node triggered the check.
				if(_Forms[x] != null)
				{
					if(_Forms[x].Name == "Spkr")
					{
						if(_Nodes[0] != null)
							((Spkr)(_Forms[x])).UpdateGraph(_Nodes[0]);
					}
					else if(_Forms[x].Name == "Sub")
					{
						if(_Nodes[0] != null)
							((Sub)(_Forms[x])).UpdateGraph(_Nodes[0]);
					}
				}
			}


			// The RMC panel graph is only updated outside RMCMode.
			if(!RMCMode)
				RMC.UpdateGraph(allInvalid);
		}

		#endregion

		#region Message Handlers
		/// <summary>
		/// Frames from a node with no local model are dropped. Method 0x900D carries meter levels,
		/// and 0x900E carries the RMC start-up state.
		/// </summary>
		private void HandleCustomMessage(IQFRAME Frame, IQTrace.IQTraceMessageItem ti)
		{
			if(_Messaging == null)
				return;

			// Header source node numbers are 1-based, the same as Src.node in the Process_CFX
			// handlers.
			if(_Nodes[Frame.Header.Src.node - 1] == null)
				return;

			if(Frame.Header.Method == 0x900D)
			{
				if (_Messaging.NetworkTrace)
				{
					ti = new IQTrace.IQTraceMessageItem();
					ti._Dir = IQTrace.IQDirection.In;
					ti._sMessageName = "TSMSG_METERS";
					ti._nLength = Frame.Header.TotalPacketLength;
					ti._From = Frame.Header.Src;
					ti._To = Frame.Header.Dest;
					ti._frameHeader = Frame.Header;
					ti._sMessageData = "Header:\r\n" + Frame.Header.ToString() + "\r\n";
					ti._bDispatched = true;
					IQNetHeader myHeader = new IQNetHeader(Frame.Header);
					ti._sFrameData = myHeader.ToBytes();
					ti._sFrameData += "\r\n";
					foreach(byte b in Frame.Payload)
					{
						ti._sFrameData += String.Format("{0:X2} ",b);
					}

					// A trace item is built for each meter frame, but only frames whose counter is
					// a multiple of 20 reach the trace form: the first, the 21st, the 41st and so
					// on, since the counter starts each check at its current value.
					if(_MessageCounter%20 == 0)
						_Messaging.TraceForm.AddMessageItem(ti);
					ti = null;
				}
				// The payload is cloned so that _MeterVals keeps these levels after the frame is
				// reused. The meters are then drawn straight onto a new Graphics.
				_MeterVals = (byte[])Frame.Payload.Clone();
				DrawMeters(CreateGraphics());
				if(_Meters != null)
					_Meters.UpdateMeters();
				_MessageCounter++;
			}
			else if(Frame.Header.Method == 0x900E)
			{
				if (_Messaging.NetworkTrace)
				{
					ti = new IQTrace.IQTraceMessageItem();
					ti._Dir = IQTrace.IQDirection.In;
					ti._sMessageName = "TSMSG_RMCSTATE";
					ti._nLength = Frame.Header.TotalPacketLength;
					ti._From = Frame.Header.Src;
					ti._To = Frame.Header.Dest;
					ti._frameHeader = Frame.Header;
					ti._sMessageData = "Header:\r\n" + Frame.Header.ToString() + "\r\n";
					ti._bDispatched = true;
					IQNetHeader myHeader = new IQNetHeader(Frame.Header);
					ti._sFrameData = myHeader.ToBytes();
					ti._sFrameData += "\r\n";
					foreach(byte b in Frame.Payload)
					{
						ti._sFrameData += String.Format("{0:X2} ",b);
					}
					_Messaging.TraceForm.AddMessageItem(ti);
					ti = null;
				}
				// Only info-flagged frames drive the state machine. Payload[0] is read only after
				// the node-1 and RMCMode checks pass.
				if(_Messaging.isInfo(Frame.Header.Flags))
				{
					// State machine for RMC status
					if(Frame.Header.Src.node == 1 && RMCMode && Frame.Payload[0] == (byte)e_rmc_state.running)
					{
						// While in RMCMode, "running" starts the timer and shows a wait cursor. It
						// then asks every node with messaging for objects 0xBEEF00, 02, 03 and 0D
						// again, so the local models pick up post-calibration values.
						timer.Enabled=true;
						this.Cursor = Cursors.WaitCursor;
						foreach(Node n in _Nodes)
						{
							if(n != null)
							{
								if(n.Messaging != null)
								{
									ItemCatalogObject nodeObjs =
										n.VirtualDevices[1].Objects;
									foreach(Object o in nodeObjs.Collection)
									{
										if(o.Address == 0xBEEF00 ||
											o.Address == 0xBEEF02 ||
											o.Address == 0xBEEF03 ||
											o.Address == 0xBEEF0D)
										{
											// The request address is the object address with byte
											// b3 replaced by the object's virtual device index.
											FourByte Fb = new FourByte(o.Address);
											Fb.b3 = o.VirtualDevice.Index;
											o.SendGetStateVariables(
												new IQNetAddress(_Messaging.MyNode, Fb.uval));
										}
									}
								}
								// This runs once for each non-null node, so the graph and the RMC
								// display are refreshed several times per message.
								CheckRMCGraph();
								if(_RMCDisplay != null)
									_RMCDisplay.UpdateDisplay(_Floorplans[_CurrentFloorplan].Speakers);
							}
						}
					}
					else if(Frame.Header.Src.node == 1 && RMCMode && Frame.Payload[0] == (byte)e_rmc_state.startup_failed)
					{
						// Enable user interface
						RMCMode = false;
						// A failed start leaves RMCMode and tells the user. It then sends the
						// button-unlock message to node 1 and asks each node for its RMC start
						// state, so the next 0D update resets the bypass display.
						MessageBox.Show("An error has occured during the RMC process.  RMC calibration failed.",
							"RMC Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						// Unlock buttons
						if(_Messaging != null && _Nodes[0] != null)
						{
							_Messaging.SendRMCButtonPressed(0x03, 0x09, new IQNetAddress(1,0),
								new IQNetAddress(_Messaging.MyNode, 0), 0);
						}
						foreach(Node n in _Nodes)
						{
							if(n != null)
							{
								n.VirtualDevices[1].Objects[0xBEEF0D].SendMultiSvGet((ushort)eTSStateVars.SysRMCStartState);	// RMC On Off
							}
						}
						// Invalidate plus Update repaints the window at once, before the panels
						// are enabled again.
						Invalidate();
						Update();
						EQ.Enabled = true;
						RMC.Enabled = true;
						Source.Enabled = true;
						Volume.Enabled = true;
						RMC.StartChanged(0);
						CheckRMCGraph();

					}
					else if(Frame.Header.Src.node == 1 && !RMCMode && Frame.Payload[0] == (byte)e_rmc_state.not_enabled)
					{
						// Not enabled... close supporting forms
						for(int i=0; i<10; i++)
						{
							// Outside RMCMode, "not enabled" closes the per-node forms in slots 0
							// to 9 and the RMC display. It then enters RMCMode with the four
							// panels disabled.
							if(_Forms[i] != null)
							{
								_Forms[i].Close();
								_Forms[i] = null;
							}
						}
						if(_RMCDisplay != null)
						{
							_RMCDisplay.Close();
							_RMCDisplay = null;
						}

						// Disable user interface
						RMCMode = true;
						Invalidate();
						Update();
						EQ.Enabled = false;
						RMC.Enabled = false;
						Source.Enabled = false;
						Volume.Enabled = false;
						RMC.StartChanged(1);
						CheckRMCGraph();
					}
				}
			}

		}
		#endregion

		#region Control Event Handlers
		/// <summary>
		/// _Open slots map to panels as follows: 0 Volume, 1 Source, 2 RMC, 3 EQ. A collapse only
		/// clears the flag, and RecalcLayout applies it.
		/// </summary>
		private void OnCollapse(object sender)
		{
			// Update data model
			if (sender is EQ)
				_Prefs._Open[3] = false;
			else if (sender is RMC)
				_Prefs._Open[2] = false;
			else if (sender is Source)
				_Prefs._Open[1] = false;
			else if (sender is Volume)
				_Prefs._Open[0] = false;
			
			RecalcLayout();
		}

		private void OnExpand(object sender)
		{
			// Update data model
			if (sender is EQ)
				_Prefs._Open[3] = true;
			else if (sender is RMC)
				_Prefs._Open[2] = true;
			else if (sender is Source)
				_Prefs._Open[1] = true;
			else if (sender is Volume)
				_Prefs._Open[0] = true;

			RecalcLayout();
		}

		/// <summary>
		/// Reads _Prefs._Open and sets panel widths and button states, then packs the panels
		/// leftward from Volume's left edge. Volume's own width is never changed here.
		/// </summary>
		public void RecalcLayout()
		{
			// Set the expand/collapse buttons
			if (_Prefs._Open[1])
			{
				Source.Width = _FullSizes[1];
				Source.ExpandCollapse.ButtonState = CollapseExpand.eButtonState.Opened;
			}
			else
			{
				// A collapsed panel keeps a 15-pixel strip so that its expand button stays
				// visible.
				Source.Width = 15;
				Source.ExpandCollapse.ButtonState = CollapseExpand.eButtonState.Closed;
			}
			if (_Prefs._Open[2])
			{
				RMC.Width = _FullSizes[2];
				RMC.ExpandCollapse.ButtonState = CollapseExpand.eButtonState.Opened;
			}
			else
			{
				RMC.Width = 15;
				RMC.ExpandCollapse.ButtonState = CollapseExpand.eButtonState.Closed;
			}
			if (_Prefs._Open[3])
			{
				EQ.Width = _FullSizes[3];
				EQ.ExpandCollapse.ButtonState = CollapseExpand.eButtonState.Opened;
			}
			else
			{
				EQ.Width = 15;
				EQ.ExpandCollapse.ButtonState = CollapseExpand.eButtonState.Closed;
			}

			// Set the lengths of the sizers
			int nWidth = 0;
			// Example: with Volume at X 800, Source open at 200 wide, and RMC and EQ collapsed,
			// Source is placed at 600, RMC at 585 and EQ at 570. OptionsTab shares EQ's X, and
			// CollapseExpand sits just left of EQ.
			nWidth = Volume.Location.X;
			nWidth -= Source.Width;
			Source.Location = new Point(nWidth, Source.Location.Y);
			nWidth -= RMC.Width;
			RMC.Location = new Point(nWidth, RMC.Location.Y);
			nWidth -= EQ.Width;
			EQ.Location = new Point(nWidth, EQ.Location.Y);
			OptionsTab.Location = new Point(nWidth, OptionsTab.Location.Y);
			nWidth -= CollapseExpand.Width;
			CollapseExpand.Location = new Point(nWidth, CollapseExpand.Location.Y);

			// Update the state visual of the expand collapse control
			bool bExpanded = true;
			// The master button shows Opened only when all four _Open flags are set, including
			// Volume's.
			foreach(bool bOpen in _Prefs._Open)
			{
				if (!bOpen)
					bExpanded = false;
			}
			if (bExpanded)
				CollapseExpand.ButtonState = CollapseExpand.eButtonState.Opened;
			else
				CollapseExpand.ButtonState = CollapseExpand.eButtonState.Closed;
		}

		/// <summary>
		/// Toggles all _Open flags together. Volume has no Open property set here, but its flag
		/// still changes.
		/// </summary>
		private void CollapseExpand_MouseDown(object sender, MouseEventArgs e)
		{
			if (CollapseExpand.ButtonState == CollapseExpand.eButtonState.Opened)
			{
				// Collapse them all
				for(int i = 0; i < _Prefs._Open.Length; i++)
					_Prefs._Open[i] = false;
				EQ.Open = RMC.Open = Source.Open = false;
			}
			else
			{
				// Expand them all
				for(int i = 0; i < _Prefs._Open.Length; i++)
					_Prefs._Open[i] = true;
				EQ.Open = RMC.Open = Source.Open = true;
			}
			RecalcLayout();
		}

		#endregion
		#region State and View Event Handlers


		/// <summary>
		/// Writes the new EQ on/off value into object 0xBEEF01 on every local node. It sends one
		/// network update only if at least one node exists and messaging is up.
		/// </summary>
		private void EQ_EQOn(object sender, bool newVal)
		{
			bool OK = false;
			foreach(Node n in _Nodes)
			{
				if(n != null)
				{	
					VirtualDevice v = n.VirtualDevices[1];
					Object o = v.Objects[0xBEEF01];
					o.StateVariables[0].Value = (newVal ? (byte)1 : (byte)0);
					OK = true;
				}
			}
			if (_Messaging != null)
			{
				if(OK)
				{
					SV_DATA_VAL SV =
						new SV_DATA_VAL(0, eSvValueTypes.uint8_t, (byte)(newVal ? 1 : 0));
					FourByte FB = new FourByte(0xBEEF01);
					// b3 addresses virtual device 1, the same one the local models use.
					FB.b3 = (byte)IQAddressType.ObjectStates;
					UpdateSV(SV, FB.uval);
				}
			}
			EQ.UpdateGraph();
		}

		/// <summary>
		/// Only nodes whose EQ is currently off are switched on. The network update is sent only if
		/// at least one node changed, so a second call sends nothing.
		/// </summary>
		private void SetEQOn()
		{
			bool OK = false;
			foreach(Node n in _Nodes)
			{
				if(n != null)
				{	
					VirtualDevice v = n.VirtualDevices[1];
					Object o = v.Objects[0xBEEF01];
					if(((byte)o.StateVariables[0].Value) == 0)
					{
						o.StateVariables[0].Value = (byte)1;
						OK = true;
						// This is called once for each node that changed, not once in total.
						EQ.UpdateOn(true);
					}
				}
			}
			if (_Messaging != null)
			{
				if(OK)
				{
					SV_DATA_VAL SV =
						new SV_DATA_VAL(0, eSvValueTypes.uint8_t, (byte)1);
					FourByte FB = new FourByte(0xBEEF01);
					FB.b3 = (byte)IQAddressType.ObjectStates;
					UpdateSV(SV, FB.uval);
				}
			}
			EQ.UpdateGraph();

		}

		/// <summary>
		/// Forces Preset7 on node 0's state variable 13. The recall goes to node 1 only when the
		/// local value differs, so repeated calls send it at most once until that value changes
		/// again.
		/// </summary>
		private void CheckForPreset()
		{
			if(_Nodes[0] == null)
				return;

			if ((byte)_Nodes[0].VirtualDevices[1].Objects[0xBEEF0D].StateVariables[13].Value != (byte)eTSPresets.Preset7)
			{
				_Nodes[0].VirtualDevices[1].Objects[0xBEEF0D].StateVariables[13].Value = (byte)eTSPresets.Preset7;
				if (_Messaging != null)
				{
					_Messaging.SendRecall(0, (ushort)eTSPresets.Preset7, 
						new IQNetAddress(1, 0), 
						new IQNetAddress(_Messaging.MyNode, 0));
				}
			}
		}
		#endregion

	}
}
