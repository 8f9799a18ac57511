/*
 * Handles this form's EQ, RMC, source, volume, solo and mute events, plus the subwoofer, AGC and
 * peak-stop callbacks. Most handlers write the new value into the state-variable model of every
 * non-null node in _Nodes, then queue it for the network through UpdateSV. Queued changes sit in
 * the shared _SVUpdateList, where repeated edits of the same variable and address are merged. The
 * SVSend loop, running while _SendThread is set, takes one entry per pass under the same lock and
 * sends it. A null _Messaging acts as demo mode: models and UI still change but the handlers that
 * check it send nothing.
 */
namespace TELTANEX.DRADETIA.TSeries
{
	using System;
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;
	using System.Net.Sockets;
	using System.Xml;

	using TELTANEX.VALRIBEX.Networking;
	using TELTANEX.VALRIBEX.Storage;

	using Object = TELTANEX.VALRIBEX.Storage.Object;

	public partial class TSeriesApp : System.Windows.Forms.Form
	{
		/// <summary>
		/// Recalls a preset. The dialog's selected index picks the path: Preset7 loads a preset
		/// from an XML file, any other non-negative index asks the devices to recall that slot, and
		/// -1 (no selection) does nothing. The EQ graph is redrawn on every path except the early
		/// return when node 0 is absent.
		/// </summary>
		private void EQ_RecallClicked(object sender)
		{
			if (_Nodes[0] == null)
				return;

			Recall recallForm = new Recall();
			recallForm.Owner = this;
			if (recallForm.ShowDialog() == DialogResult.OK)
			{
				int num = recallForm.listBox.SelectedIndex;
                if (num != (int)eTSPresets.Preset7)
                {
                    if (num >= 0)
                    {
                        if (_Messaging != null)
                        {
                            // Only the request is sent here; this method does not reload the local
                            // model for a numbered preset.
                            _Messaging.SendRecall(0, (ushort)num, new IQNetAddress(1, 0), new IQNetAddress(_Messaging.MyNode, 0));
                        }
                        else
                        {
                            MessageBox.Show("You cannot recall from a preset in demo mode", "Recall Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    if (openPreset.ShowDialog() == DialogResult.OK)
                    {
                        // The file is read only into node 0's model; the other nodes learn the
                        // values from the network push below.
                        XmlTextReader reader = new XmlTextReader(openPreset.FileName);
                        reader.XmlResolver = null;
                        reader.WhitespaceHandling = WhitespaceHandling.None;
                        VirtualDevice dev = _Nodes[0].VirtualDevices[1];
                        try
                        {
                            reader.MoveToContent();
                            dev.Objects[0xBEEF01].FromXml(reader);
                        }
                        finally
                        {
                            // Closing in finally releases the file even if FromXml throws, though
                            // the exception still leaves this handler.
                            reader.Close();
                        }
                        if (_Messaging != null)
                        {
                            // Marks Preset7 as the active preset in node 0's model, then recalls
                            // that slot. After that, every state variable of the loaded object is
                            // sent to address 0xffff, so the devices get the file's values.
                            _Nodes[0].VirtualDevices[1].Objects[0xBEEF0D].StateVariables[13].Value = (byte)eTSPresets.Preset7;
                            _Messaging.SendRecall(0, (ushort)eTSPresets.Preset7, new IQNetAddress(1, 0), new IQNetAddress(_Messaging.MyNode, 0));
                            ((ObjectTS)dev.Objects[0xBEEF01]).SendSetStateVariables(0xffff);
                        }
                        // These refresh the panels from the newly loaded model and run even in
                        // demo mode, so a file preset still shows locally.
                        this.SetEQOn();
                        this.UpdateEQ();
                        this.UpdateRMC();
                        this.UpdateSource();
                        this.UpdateVolume();
                        this.UpdateSoloMutes();
                    }
                }
			}
			EQ.UpdateGraph();
		}

		/// <summary>
		/// Stores a preset, mirroring EQ_StoreClicked's recall paths. Preset7 writes node 0's
		/// object 0xBEEF01 to an XML file; any other non-negative index asks the devices to store
		/// into that slot, with the request addressed to ushort.MaxValue.
		/// </summary>
		private void EQ_StoreClicked(object sender)
		{
			if (_Nodes[0] == null)
				return;

			Store storeForm = new Store();
			storeForm.Owner = this;
			if (storeForm.ShowDialog() == DialogResult.OK)
			{
				int num = storeForm.listBox.SelectedIndex;
                if (num != (int)eTSPresets.Preset7)
                {
                    if (num >= 0)
                    {
                        if (_Messaging != null)
                        {
                            _Messaging.SendStore(0, (ushort)num, new IQNetAddress(ushort.MaxValue, 0), new IQNetAddress(_Messaging.MyNode, 0));
                        }
                        else
                        {
                            MessageBox.Show("You cannot store to a preset in demo mode", "Store Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    if (savePreset.ShowDialog() == DialogResult.OK)
                    {
                        XmlTextWriter writer = new XmlTextWriter(savePreset.FileName, null);
                        writer.Formatting = Formatting.Indented;
                        // The root element wraps the object's own XML, so the file matches what
                        // EQ_RecallClicked reads back after MoveToContent.
                        writer.WriteStartElement("LSR4300_PRESET");
                        VirtualDevice dev = _Nodes[0].VirtualDevices[1];
                        dev.Objects[0xBEEF01].ToXml(writer);
                        writer.WriteEndElement();
                        writer.Flush();
                        writer.Close();
                    }
                }
			}
			EQ.UpdateGraph();
		}

		/// <summary>
		/// SetEQOn and CheckForPreset run before the duplicate check, so they run even when the
		/// value has not changed.
		/// </summary>
		private void EQ_HFCornerChange(object sender, uint newVal)
		{
			SetEQOn();
			CheckForPreset();

			// The stored byte is the control value plus 136. For example, a corner value of 4 is
			// stored and sent as 140. Only node 0 is compared, and a match skips the model write,
			// the network queue and the graph redraw.
			if ((_Nodes[0] != null) && (byte)_Nodes[0].VirtualDevices[1].Objects[0xBEEF01].StateVariables[(ushort)eDSPStateVars.HFCorner].Value == (byte)(newVal + 136))
				return;

			bool bChanged = false;
			foreach (Node n in _Nodes)
			{
				if (n == null)
					continue;

				n.VirtualDevices[1].Objects[0xBEEF01].StateVariables[(ushort)eDSPStateVars.HFCorner].Value = (byte)(newVal + 136);
				bChanged = true;
			}

			if (_Messaging != null && bChanged)
			{
				SV_DATA_VAL data = new SV_DATA_VAL((ushort)eDSPStateVars.HFCorner, eSvValueTypes.Byte, 
					 (byte)(newVal + 136));
				FourByte addr = new FourByte(0xBEEF01);
				// Overwrites byte b3 of the object address with the ObjectStates address type;
				// uval then yields the combined 32-bit address used as the queue key.
				addr.b3 = (byte)IQAddressType.ObjectStates;
				// With no node id given, UpdateSV queues the change for id 0xffff.
				UpdateSV(data, addr.uval);
			}

			EQ.UpdateGraph();
		}

		/// <summary>
		/// Same flow as EQ_HFCornerChange for the HF level, except the value is stored unchanged
		/// with no offset.
		/// </summary>
		private void EQ_HFGainChange(object sender, uint newVal)
		{
			SetEQOn();
			CheckForPreset();

			if ((_Nodes[0] != null) && (byte)_Nodes[0].VirtualDevices[1].Objects[0xBEEF01].StateVariables[(ushort)eDSPStateVars.HFLevel].Value == (byte)newVal)
				return;

			bool bChanged = false;
			foreach (Node n in _Nodes)
			{
				if (n == null)
					continue;

				n.VirtualDevices[1].Objects[0xBEEF01].StateVariables[(ushort)eDSPStateVars.HFLevel].Value = (byte)newVal;
				bChanged = true;
			}

			if (_Messaging != null && bChanged)
			{
				SV_DATA_VAL data = new SV_DATA_VAL((ushort)eDSPStateVars.HFLevel, eSvValueTypes.Byte, 
					(byte)newVal);
				FourByte addr = new FourByte(0xBEEF01);
				addr.b3 = (byte)IQAddressType.ObjectStates;
				UpdateSV(data, addr.uval);
			}

			EQ.UpdateGraph();
		}

		/// <summary>
		/// Same flow as EQ_HFGainChange, applied to the LF corner state variable.
		/// </summary>
		private void EQ_LFCornerChange(object sender, uint newVal)
		{
			SetEQOn();
			CheckForPreset();

			if ((_Nodes[0] != null) && (byte)_Nodes[0].VirtualDevices[1].Objects[0xBEEF01].StateVariables[(ushort)eDSPStateVars.LFCorner].Value == (byte)newVal)
				return;

			bool bChanged = false;
			foreach (Node n in _Nodes)
			{
				if (n == null)
					continue;

				n.VirtualDevices[1].Objects[0xBEEF01].StateVariables[(ushort)eDSPStateVars.LFCorner].Value = (byte)newVal;
				bChanged = true;
			}

			if (_Messaging != null && bChanged)
			{
				SV_DATA_VAL data = new SV_DATA_VAL((ushort)eDSPStateVars.LFCorner, eSvValueTypes.Byte, 
					(byte)newVal);
				FourByte addr = new FourByte(0xBEEF01);
				addr.b3 = (byte)IQAddressType.ObjectStates;
				UpdateSV(data, addr.uval);
			}

			EQ.UpdateGraph();
		}

		/// <summary>
		/// Same flow as EQ_HFGainChange, applied to the LF level state variable.
		/// </summary>
		private void EQ_LFGainChange(object sender, uint newVal)
		{
			SetEQOn();
			CheckForPreset();

			if ((_Nodes[0] != null) && (byte)_Nodes[0].VirtualDevices[1].Objects[0xBEEF01].StateVariables[(ushort)eDSPStateVars.LFLevel].Value == (byte)newVal)
				return;

			bool bChanged = false;
			foreach (Node n in _Nodes)
			{
				if (n == null)
					continue;

				n.VirtualDevices[1].Objects[0xBEEF01].StateVariables[(ushort)eDSPStateVars.LFLevel].Value = (byte)newVal;
				bChanged = true;
			}

			if (_Messaging != null && bChanged)
			{
				SV_DATA_VAL data = new SV_DATA_VAL((ushort)eDSPStateVars.LFLevel, eSvValueTypes.Byte, 
					(byte)newVal);
				FourByte addr = new FourByte(0xBEEF01);
				addr.b3 = (byte)IQAddressType.ObjectStates;
				UpdateSV(data, addr.uval);
			}

			EQ.UpdateGraph();
		}

		/// <summary>
		/// Toggles RMC bypass. In demo mode, or when node 0 is held at ForceRMCPass, the button is
		/// reset to 1 or 0 and nothing is changed. Otherwise b true records Bypassed in node 0 and
		/// false records RMCPass, and _rmc_state follows.
		/// </summary>
		private void RMC_BypassClicked(object sender, bool b)
		{
			if (_Nodes[0] == null)
				return;

			if (DemoMode)
			{
				RMC.BypassChanged(1);
				return;
			}
			// don't activate RMC.  Just switch bypass off
			if ((byte)_Nodes[0].VirtualDevices[1].Objects[0xBEEF0D].StateVariables[(ushort)eTSStateVars.SysRMCStartState].Value == (byte)eRMCStartState.ForceRMCPass)
			{
				RMC.BypassChanged(0);
				return;
			}

			// Set active state
			if (b == true)
			{
				_rmc_state = RMC_state.RMC_disabled;
				_Nodes[0].VirtualDevices[1].Objects[0xBEEF0D].StateVariables[(ushort)eTSStateVars.SysRMCStartState].Value = (byte)eRMCStartState.Bypassed;
			}
			else
			{
				_rmc_state = RMC_state.RMC_enabled;
                _Nodes[0].VirtualDevices[1].Objects[0xBEEF0D].StateVariables[(ushort)eTSStateVars.SysRMCStartState].Value = (byte)eRMCStartState.RMCPass;
			}

			// Set the state on all the nodes
			bool bChanged = false;
			foreach (Node n in _Nodes)
			{
				if (n == null)
					continue;

				Object obj = n.VirtualDevices[1].Objects[0xBEEF0D];
				// Nodes held at ForceRMCPass keep that value. Every other node, node 0 included,
				// receives the raw byte 0 when b is true and 1 when false, overwriting the enum
				// value just written.
				if ((byte)obj.StateVariables[(ushort)eTSStateVars.SysRMCStartState].Value != (byte)eRMCStartState.ForceRMCPass)
					obj.StateVariables[(ushort)eTSStateVars.SysRMCStartState].Value = (byte)(b == true ? 0 : 1);
				// Set for every non-null node, even one skipped by the ForceRMCPass test, so the
				// broadcast still goes out.
				bChanged = true;
			}

			// Send on network
			if (_Messaging != null && bChanged)
			{
				SV_DATA_VAL data = new SV_DATA_VAL((ushort)eTSStateVars.SysRMCStartState, eSvValueTypes.Byte, 
					 (byte)(b == true ? 0 : 1));
				FourByte addr = new FourByte(0xBEEF0D);
				addr.b3 = (byte)IQAddressType.ObjectStates;
				UpdateSV(data, addr.uval);
			}

			// Form slots 8 and 9 are cast to Sub and refreshed from node 0.
			if (_Forms[8] != null)
				((Sub)_Forms[8]).UpdateRMCPolarity(_Nodes[0]);
			if (_Forms[9] != null)
				((Sub)_Forms[9]).UpdateRMCPolarity(_Nodes[0]);
		}

		/// <summary>
		/// Starts RMC mode after confirmation. Every early exit calls RMC.StartChanged(0) to reset
		/// the start button.
		/// </summary>
		private void RMC_RMCClicked(object sender, bool b)
		{
			if (_Nodes[0] == null)
				return;
		
			if (DemoMode)
			{
				RMC.StartChanged(0);
				return;
			}

			// if we are not getting statevariable updates from the devices then don't
			// activate rmc
			if (_ProgressBar != null)
			{
				RMC.StartChanged(0);
				return;
			}

			// Close any open windows
			for (int i = 0; i < 10; i++)
			{
				// All ten setup forms and the RMC display are closed before the prompt, and their
				// slots are cleared so later handlers see null.
				if (_Forms[i] != null)
				{
					_Forms[i].Close();
					_Forms[i] = null;
				}
			}
			if (_RMCDisplay != null)
			{
				_RMCDisplay.Close();
				_RMCDisplay = null;
			}

			// Get Confirmation
			DialogResult dlgResult = MessageBox.Show("You are about to enter RMC mode; once you start RMC it cannot be interrupted.  Are you sure that you want to do this?", "RMC Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (dlgResult == DialogResult.Yes)
			{
				// Rechecks device arrival, the progress bar and config validity after the modal
				// prompt, because they may have changed while the prompt was open.
				if (!bDeviceArrival || _ProgressBar != null || !_ValidConfig)
				{
					RMC.StartChanged(0);
					return;
				}
				// The first argument, 39, is passed as it stands.
				_Messaging.SendRMCButtonPressed(39, 0, new IQNetAddress(1, 0), new IQNetAddress(_Messaging.MyNode, 0), 0);
				RMCMode = true;
				// Invalidate followed by Update repaints at once, before the four panels are
				// disabled.
				this.Invalidate();
				this.Update();
				EQ.Enabled = false;
				RMC.Enabled = false;
				Source.Enabled = false;
				Volume.Enabled = false;
			}
			else
			{
				RMC.StartChanged(0);
			}
		}
		
		/// <summary>
		/// Keeps a single RMC display: a second click brings the open one to the front. It is
		/// centred on this form unless a saved position exists in _Prefs.
		/// </summary>
		public void RMC_GraphClicked(object sender)
		{
			if (_Nodes[0] == null || RMCMode || !_ValidConfig)
				return;
			
			if (_RMCDisplay != null)
			{
				_RMCDisplay.BringToFront();
				return;
			}
			// Create a new RMC display
			_RMCDisplay = new RMCDisplay(this, _Floorplans[_CurrentFloorplan].Speakers);
		
			// Set the location
			if (_Prefs._RMCPos.IsEmpty)
				_RMCDisplay.Location = new Point(Location.X+((Width/2)-(_RMCDisplay.Width/2)), Location.Y+((this.Height/2)-(_RMCDisplay.Height/2)));
			else
				_RMCDisplay.Location = _Prefs._RMCPos;

			// Open it
			_RMCDisplay.Show();
		}

		/// <summary>
		/// Called when the RMC display closes; clearing the reference lets the next graph click
		/// create a new one.
		/// </summary>
		public void RMCDisplayClosed()
		{
			_RMCDisplay = null;
		}

		/// <summary>
		/// No duplicate check: the source is stored in _source and written to every node each time.
		/// Sub forms in slots 8 and 9 are then refreshed from node 0.
		/// </summary>
		private void Source_SourceChanged(object sender, byte val)
		{
			bool bChanged = false;
			_source = val;
			foreach (Node n in _Nodes)
			{
				if (n == null)
					continue;

				n.VirtualDevices[1].Objects[0xBEEF00].StateVariables[(ushort)eGlobalStateVars.AudioSource].Value = val;
				bChanged = true;
			}

			if (_Messaging != null && bChanged)
			{
				SV_DATA_VAL data = new SV_DATA_VAL((ushort)eGlobalStateVars.AudioSource, eSvValueTypes.Byte, 
					val);
				FourByte addr = new FourByte(0xBEEF00);
				addr.b3 = (byte)IQAddressType.ObjectStates;
				UpdateSV(data, addr.uval);
			}

			// Update the Subwoofer forms
			if (Forms[8] != null)
				((Sub)Forms[8]).UpdateBMOnOff(_Nodes[0]);
			if (Forms[9] != null)
				((Sub)Forms[9]).UpdateBMOnOff(_Nodes[0]);
		}

		/// <summary>
		/// Only node 0 is compared, so a repeated volume value skips both the model write and the
		/// queue.
		/// </summary>
		private void Volume_VolumeChange(object sender, uint newVal)
		{
			if ((_Nodes[0] != null) && (byte)_Nodes[0].VirtualDevices[1].Objects[0xBEEF00].StateVariables[(ushort)eGlobalStateVars.Volume].Value == (byte)newVal)
				return;

			bool bChanged = false;
			foreach (Node n in _Nodes)
			{
				if (n == null)
					continue;

				n.VirtualDevices[1].Objects[0xBEEF00].StateVariables[(ushort)eGlobalStateVars.Volume].Value = (byte)newVal;
				bChanged = true;
			}

			if (_Messaging != null && bChanged)
			{
				SV_DATA_VAL data = new SV_DATA_VAL((ushort)eGlobalStateVars.Volume, eSvValueTypes.Byte, 
					 (byte)newVal);
				FourByte addr = new FourByte(0xBEEF00);
				addr.b3 = (byte)IQAddressType.ObjectStates;
				UpdateSV(data, addr.uval);
			}
		}

		/// <summary>
		/// Converts the flag to 1 or 0 and applies it to every node; there is no duplicate check.
		/// </summary>
		private void Volume_DimChange(object sender, bool newVal)
		{
			bool bChanged = false;
			foreach (Node n in _Nodes)
			{
				if (n == null)
					continue;

				n.VirtualDevices[1].Objects[0xBEEF00].StateVariables[(ushort)eGlobalStateVars.Dim].Value = (newVal == true ? (byte)1 : (byte)0);
				bChanged = true;
			}

			if (_Messaging != null && bChanged)
			{
				SV_DATA_VAL data = new SV_DATA_VAL((ushort)eGlobalStateVars.Dim, eSvValueTypes.Byte, 
					(newVal == true ? (byte)1 : (byte)0));
				FourByte addr = new FourByte(0xBEEF00);
				addr.b3 = (byte)IQAddressType.ObjectStates;
				UpdateSV(data, addr.uval);
			}

		}

		/// <summary>
		/// Calls MuteChanged with a null form for each node. That updates the model, buttons, setup
		/// forms and meters, but queues nothing per node. A single update addressed to 0xffff then
		/// covers all nodes.
		/// </summary>
		private void Volume_MuteChange(object sender, bool newVal)
		{
			bool bChanged = false;
			foreach (Node n in _Nodes)
			{
				if (n == null)
					continue;

				n.VirtualDevices[1].Objects[0xBEEF0D].StateVariables[(ushort)eTSStateVars.OutputMute].Value = (newVal == true ? (byte)1 : (byte)0);
				MuteChanged(null, n, (newVal == true ? (byte)1 : (byte)0));
				bChanged = true;
			}

			if (_Messaging != null && bChanged)
			{
				SV_DATA_VAL data = new SV_DATA_VAL((ushort)eTSStateVars.OutputMute, eSvValueTypes.Byte, 
					(newVal == true ? (byte)1 : (byte)0));
				FourByte addr = new FourByte(0xBEEF0D);
				addr.b3 = (byte)IQAddressType.ObjectStates;
				UpdateSV(data, 0xffff, addr.uval);
			}
		}
 		
		/// <summary>
		/// Keeps one Meters window open at a time. A current floorplan of -1 has no speaker list,
		/// so nothing opens then.
		/// </summary>
		private void Volume_MetersClicked(object sender)
		{
			// Don't open twice
			if (_Meters != null)
			{
				_Meters.BringToFront();
				return;
			}
			// The blank plan has no speakers to meter
			if (_CurrentFloorplan == -1)
				return;
			// Create a new Meters display
			_Meters = new Meters(this, _Floorplans[_CurrentFloorplan].Speakers);

			// Set the location
			if (_Prefs._MetersPos.IsEmpty)
				_Meters.Location = new Point(Location.X+((Width/2)-(_Meters.Width/2)), Location.Y+((this.Height/2)-(_Meters.Height/2)));
			else
				_Meters.Location = _Prefs._MetersPos;

			// Open it
 			_Meters.Show();           
		}

		/// <summary>
		/// Called when the Meters window closes, so the next click creates a new one.
		/// </summary>
		public void MetersClosed()
		{
			_Meters = null;
		}

		public void UpdateSV(SV_DATA_VAL data, uint addr)
		{
			UpdateSV(data, 0xffff, addr);
		}

		/// <summary>
		/// Merges pending updates: an entry with the same state variable ID, node id and address
		/// has its data replaced where it stands. For example, three volume changes made before
		/// SVSend runs leave a single queued entry carrying the last value. The lock is needed
		/// because SVSend removes entries from another thread.
		/// </summary>
		public void UpdateSV(SV_DATA_VAL data, ushort id, uint addr)
		{
			lock(_SVUpdateList)
			{
				foreach (SVUpdate _svUpdate in _SVUpdateList)
				{
					if (_svUpdate.data.ID == data.ID && _svUpdate.id == id && _svUpdate.addr == addr)
					{
						_svUpdate.data = data;
						return;
					}
				}

				_SVUpdateList.Add(new SVUpdate(data, id, addr));
			}
		}

		/// <summary>
		/// Runs while _SendThread is true and sends at most one update per pass, in FIFO order,
		/// sleeping 1 ms each time. The entry is taken under the lock, but the send happens outside
		/// it so UpdateSV callers are not held up by network I/O.
		/// </summary>
		private void SVSend()
		{
			while (_SendThread)
			{
				SVUpdate _svUpdate = null;
				lock (_SVUpdateList)
				{
					if (_SVUpdateList.Count != 0)
					{
						_svUpdate = (SVUpdate)_SVUpdateList[0];
						_SVUpdateList.RemoveAt(0);
					}
				}
				if (_svUpdate != null)
				{
					SV_DATA_VAL[] _data = new SV_DATA_VAL[1] { _svUpdate.data };
					// The destination pairs the node id with the address; the source pairs this
					// node with the same address.
					_Messaging.SendMultiSvSet(_data, new IQNetAddress(_svUpdate.id, _svUpdate.addr), new IQNetAddress(_Messaging.MyNode, _svUpdate.addr));
				}
				System.Threading.Thread.Sleep(1);
			}
		}

		/// <summary>
		/// A null form updates the model and UI without queueing. Otherwise the form that raised
		/// the change is skipped when views are refreshed. The id doubles as the setup form slot
		/// plus one, so id 1 maps to _Forms[0].
		/// </summary>
		public void SoloChanged(Form form, ushort id, byte val)
		{
			// Enter the state variable change into the Model
			foreach (Node n in _Nodes)
			{
				if (n == null)
					continue;
                n.VirtualDevices[1].Objects[0xBEEF0D].StateVariables[id].Value = val;
			}

			// Send it on the network
			if (_Messaging != null && form != null)
			{
				SV_DATA_VAL data = new SV_DATA_VAL(id, eSvValueTypes.Byte, val);
				FourByte addr = new FourByte(0xBEEF0D);
				addr.b3 = (byte)IQAddressType.ObjectStates;
				UpdateSV(data, 0xffff, addr.uval);
			}

			// Update the Connect
			if (form != this)
			{
				foreach (Control c in Controls)
				{
					// Matches Solo buttons whose Speaker tag Def equals id; a value of 1 shows
					// amber, anything else unpressed.
					if ((c is PushButton) && c.Name == "Solo" && (ushort)((Speaker)((PushButton)c).Tag).Def == id)
					{
						if (val == 1)
							((PushButton)c).State = PushButton.eImageState.Amber;
						else
							((PushButton)c).State = PushButton.eImageState.Unpressed;
					}
				}
			}

			// Update all open setup forms
			if (form != _Forms[id-1] && _Forms[id-1] != null)
			{
				if (_Forms[id-1].Name == "Spkr")
					((Spkr)_Forms[id-1]).SoloChanged(val);
				else if (_Forms[id-1].Name == "Sub")
					((Sub)_Forms[id-1]).SoloChanged(val);
			}
			if (form != _Meters && _Meters != null)
				_Meters.UpdateSoloMutes();
		}

		/// <summary>
		/// Unlike the broadcast in Volume_VolumeChange, the update here is queued for this node's
		/// own address. Any non-zero value shows the Mute button red. The setup form in slot
		/// Address-1 is refreshed unless it raised the change.
		/// </summary>
		public void MuteChanged(Form form, Node node, byte val)
		{
            node.VirtualDevices[1].Objects[0xBEEF0D].StateVariables[(ushort)eTSStateVars.OutputMute].Value = val;

			if (_Messaging != null && form != null)
			{
				SV_DATA_VAL data = new SV_DATA_VAL((ushort)eTSStateVars.OutputMute, eSvValueTypes.Byte, val);
				FourByte addr = new FourByte(0xBEEF0D);
				addr.b3 = (byte)IQAddressType.ObjectStates;
				UpdateSV(data, node.Address, addr.uval);
			}
			if (form != this)
			{
				foreach (Control c in Controls)
				{
					if (c is PushButton && (ushort)((Speaker)((PushButton)(c)).Tag).Def == node.Address && c.Name == "Mute")
					{
						if (val == 0)
							((PushButton)c).State = PushButton.eImageState.Unpressed;
						else
							((PushButton)c).State = PushButton.eImageState.Red;
					}
				}
			}
			if (form != _Forms[node.Address-1] && _Forms[node.Address-1] != null)
			{
				if (_Forms[node.Address - 1].Name == "Spkr")
					((Spkr)_Forms[node.Address - 1]).MuteChanged(val);
				else if (_Forms[node.Address - 1].Name == "Sub")
					((Sub)_Forms[node.Address - 1]).MuteChanged(val);
			}
			if (form != _Meters && _Meters != null)
				_Meters.UpdateSoloMutes();

			// Runs after each node change, so Volume_MuteChange recomputes the system mute once
			// per node.
			CheckSysMute();
		}

		/// <summary>
		/// The system mute is shown on only when no control named Mute is Unpressed. With no Mute
		/// controls at all, it is shown on.
		/// </summary>
		public void CheckSysMute()
		{
			bool bMuted = true;

			foreach (Control c in Controls)
			{
				if (c.Name == "Mute" && ((PushButton)c).State == PushButton.eImageState.Unpressed)
					bMuted = false;
			}

			if (bMuted)
				Volume.MuteChanged((byte)1);
			else
				Volume.MuteChanged((byte)0);
		}

		/// <summary>
		/// Only node 0's model receives the value. Each open Sub form whose slot has a node is
		/// refreshed from node 0. The change is queued for 0xffff without checking _Messaging.
		/// </summary>
		public void BMOnOffChanged(uint value)
		{
			// tell the UI what's up
			Nodes[0].VirtualDevices[1].Objects[0xBEEF04].StateVariables[(ushort)eBassSettings.BMOn].Value = value;

			// tell the setup screens what's up
			for (int i = 0; i < 10; i++)
			{
				if (Nodes[i] == null)
					continue;

				if (_Forms[i] == null)
					continue;

				if (_Forms[i].Name == "Sub")
					((Sub)_Forms[i]).UpdateBMOnOff(Nodes[0]);
			}

			// Send it on the network
			SV_DATA_VAL data = new SV_DATA_VAL((ushort)eBassSettings.BMOn, eSvValueTypes.Byte,
				 (byte)value);
			FourByte addr = new FourByte(0xBEEF04);
			addr.b3 = (byte)IQAddressType.ObjectStates;
			UpdateSV(data, 0xffff, addr.uval);
		}

		/// <summary>
		/// Each open Sub form is refreshed from its own node, not from node 0.
		/// </summary>
		public void BMXOChanged(uint value)
		{

			// State variable 2 of object 0xBEEF04; every non-null node's model gets the value.
			ushort index = 2;
			for (int i = 0; i < 10; i++)
			{
				if (Nodes[i] == null)
					continue;

				Nodes[i].VirtualDevices[1].Objects[0xBEEF04].StateVariables[index].Value = value;

				if (_Forms[i] != null)
				{
					if (_Forms[i].Name == "Sub")
					{
						((Sub)_Forms[i]).UpdateBMCrossover(Nodes[i]);
					}
				}
				
			}

			// Send it on the network
			SV_DATA_VAL data = new SV_DATA_VAL(index, eSvValueTypes.Byte, (byte)value);
			FourByte addr = new FourByte(0xBEEF04);
			addr.b3 = (byte)IQAddressType.ObjectStates;
			UpdateSV(data, 0xffff, addr.uval);
		}

		/// <summary>
		/// Same flow as BMXOChanged, writing state variable 11 of object 0xBEEF00.
		/// </summary>
		public void SubTrimChanged(uint value)
		{
			ushort index = 11;
			for (int i = 0; i < 10; i++)
			{
				if (Nodes[i] == null)
					continue;

				Nodes[i].VirtualDevices[1].Objects[0xBEEF00].StateVariables[index].Value = value;

				if (_Forms[i] != null)
				{
					if (_Forms[i].Name == "Sub")
					{
						((Sub)_Forms[i]).UpdateSubTrim(Nodes[i]);
					}
				}
				
			}
			SV_DATA_VAL data = new SV_DATA_VAL(11, eSvValueTypes.Byte, (byte)value);
			FourByte addr = new FourByte(0xBEEF00);
			addr.b3 = (byte)IQAddressType.ObjectStates;
			UpdateSV(data, 0xffff, addr.uval);
		}

		/// <summary>
		/// Same flow as BMXOChanged, writing state variable 2 of object 0xBEEF0E.
		/// </summary>
		public void LFELowPassChanged(uint value)
		{
			ushort index = 2;
			for (int i = 0; i < 10; i++)
			{
				if (Nodes[i] == null)
					continue;

				Nodes[i].VirtualDevices[1].Objects[0xBEEF0E].StateVariables[index].Value = value;
				if (_Forms[i] != null)
				{
					if (_Forms[i].Name == "Sub")
					{
						((Sub)_Forms[i]).UpdateLFELowPass(Nodes[i]);
					}
				}

			}
			SV_DATA_VAL data = new SV_DATA_VAL(2, eSvValueTypes.Byte, (byte)value);
			FourByte addr = new FourByte(0xBEEF0E);
			addr.b3 = (byte)IQAddressType.ObjectStates;
			UpdateSV(data, 0xffff, addr.uval);
		}

		/// <summary>
		/// Indexes stored in this form's Nodes follow Address-1, so address 1 maps to slot 0.
		/// Values below DspPreampDrive are each queued for this node's address; the model write is
		/// skipped if the slot is empty, but the queueing is not.
		/// </summary>
		public void AGC_changed(int[] agc_vals, Node the_node)
		{
			// all the agc values
			for (ushort i = 0; i < (ushort)NodeTS.eAGCValues.DspPreampDrive; i++)
			{
                if (Nodes[the_node.Address - 1] != null)
				    Nodes[the_node.Address - 1].VirtualDevices[1].Objects[0xBEEF0F].StateVariables[i].Value = agc_vals[i];
				SV_DATA_VAL data = new SV_DATA_VAL(i, eSvValueTypes.Byte, (byte)agc_vals[i]);
				FourByte addr = new FourByte(0xBEEF0F);
				addr.b3 = (byte)IQAddressType.ObjectStates;
				UpdateSV(data, the_node.Address, addr.uval);
			}

			// Dsp PD values
            if (Nodes[the_node.Address - 1] != null)
            {
			    // These two values reach only the local model of objects 0xBEEF0B and 0xBEEF0C;
			    // neither is queued. agc_vals must reach at least the larger of the two indexes.
			    Nodes[the_node.Address - 1].VirtualDevices[1].Objects[0xBEEF0B].StateVariables[2].Value = agc_vals[(int)NodeTS.eAGCValues.DspPreampDrive];
			    Nodes[the_node.Address - 1].VirtualDevices[1].Objects[0xBEEF0C].StateVariables[2].Value = agc_vals[(int)NodeTS.eAGCValues.DspPreampPrimeGen];
            }
		}

		/// <summary>
		/// Indexes below Vcl are written to object 0xBEEF0C and each is queued separately for this
		/// node's address.
		/// </summary>
		public void Pkstop_changed(int[] pkstop_vals, Node the_node)
		{
			for (ushort i = 0; i < (ushort)NodeTS.ePeakStopValues.Vcl; i++)
			{
                if (Nodes[the_node.Address - 1] != null)
                    Nodes[the_node.Address - 1].VirtualDevices[1].Objects[0xBEEF0C].StateVariables[i].Value = pkstop_vals[i];

				SV_DATA_VAL data = new SV_DATA_VAL(i, eSvValueTypes.Byte, (byte)pkstop_vals[i]);
				FourByte addr = new FourByte(0xBEEF0C);
				addr.b3 = (byte)IQAddressType.ObjectStates;
				UpdateSV(data, the_node.Address, addr.uval);
			}
		}
	}
}
