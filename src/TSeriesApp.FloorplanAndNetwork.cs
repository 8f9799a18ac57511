/*
 * Drives the main form's floorplan view and its link to the speaker network. A floorplan's speaker
 * regions are stacked into one marker-separated path, _PathData, alongside _PathLabels and
 * per-speaker solo and mute buttons, so a hit-test index N means floorplan.Speakers[N]; the mouse
 * handlers use that index for tooltips and for the per-speaker popups kept in _Forms. Connected
 * speakers live in _Nodes, where slot N - 1 holds the node at network address N (1 to 10).
 * Connecting opens USB and messaging; a discovery requests attributes, an attribute reply creates
 * a node and re-runs FindFloorplan, and incoming state variables are routed by object to the
 * Process_CFX handlers.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using TELTANEX.VALRIBEX.AccessControl;
using TELTANEX.VALRIBEX.Networking;
using TELTANEX.VALRIBEX.Storage;

namespace TELTANEX.DRADETIA.TSeries
{
  /// <summary>
  /// MainForm
  /// </summary>
  public partial class TSeriesApp : Form
  {
    #region Start Functions

    // ======================================================
    //
    // ======================================================
    private void TSeriesApp_MouseDown( object sender, MouseEventArgs e )
    {
      // While the timer is running, clicks open nothing; timer_Tick stops it and re-enables the
      // panel controls.
      if ( timer.Enabled == true ) return;

      // No popup opens while RMCMode is set.
      if ( RMCMode == true ) return;

      // _ActiveIndex normally holds the region found by the last MouseMove. A fresh hit test is
      // only needed when it has been cleared, for example after UpdateFloorplan resets it to -1.
      if ( _ActiveIndex == -1 )
        _ActiveIndex = GetActiveIndexAtPoint( new Point( e.X, e.Y ) );

      if ( _ActiveIndex > -1 )
      {
        Floorplan floorplan = _Floorplans[CurrentFloorplan];
        Speaker speaker = floorplan.Speakers[_ActiveIndex];

        // Both branches turn the speaker ID into its node slot as Def - 1 and differ only in the
        // popup type: Sub for the two subwoofer IDs, Spkr for every other speaker. A speaker with
        // no connected node opens nothing.
        if ( speaker.Def == eSpeakerID.Subwoofer1 || speaker.Def == eSpeakerID.Subwoofer2 )
        {
          int index = (int)speaker.Def - 1;
          if ( _Nodes[index] == null ) return;

          // At most one popup exists per slot. An existing one is raised instead of duplicated,
          // and CloseForm clears the slot so a later click creates a fresh one.
          if ( _Forms[index] == null )
          {
            _Forms[index] = new Sub( this, _Nodes[index] );
            // Centres the popup over the main form. With the form at X 100 and width 800 and a
            // popup 200 wide, X = 100 + (400 - 100) = 400; Y is derived the same way from the
            // heights.
            _Forms[index].Location = new Point( Location.X + ( ( Width / 2 ) - ( _Forms[index].Width / 2 ) ),
                                                Location.Y + ( ( Height / 2 ) - ( _Forms[index].Height / 2 ) ) );

            // Owning the popup keeps it above the main form, and Update paints it at once rather
            // than on a later pass of the message loop.
            _Forms[index].Owner = this;
            _Forms[index].Show();
            _Forms[index].Update();
          }
          else
            _Forms[index].BringToFront();
        }
        else
        {
          int index = (int)speaker.Def - 1;
          if ( _Nodes[index] == null ) return;

          if ( _Forms[index] == null )
          {
            _Forms[index] = new Spkr( this, _Nodes[index] );
            _Forms[index].Location = new Point( Location.X + ( ( Width / 2 ) - ( _Forms[index].Width / 2 ) ),
                                                Location.Y + ( ( Height / 2 ) - ( _Forms[index].Height / 2 ) ) );

            _Forms[index].Owner = this;
            _Forms[index].Show();
            _Forms[index].Update();
          }
          else
            _Forms[index].BringToFront();
        }
      }
    }

    // ======================================================
    //
    // ======================================================
    private void TSeriesApp_MouseMove( object sender, MouseEventArgs e )
    {
      if ( timer.Enabled == true ) return;

      // Hit-tests on every move, unlike MouseDown, so the cursor and tooltip follow the pointer.
      // The result is stored in _ActiveIndex at the end for the next move and click.
      int index = GetActiveIndexAtPoint( new Point( e.X, e.Y ) );

      if ( index > -1 )
      {
        // The node is null when that speaker is not connected; the delay text below is then left
        // out.
        Node node = _Nodes[(int)_Floorplans[_CurrentFloorplan].Speakers[index].Def - 1];
        this.Cursor = Cursors.Hand;

        // The tooltip is only rebuilt when the pointer enters a different region, so moving within
        // one region does not reset it.
        if ( _ActiveIndex != index )
        {
          string text = _PathLabels[index].ToString();

          // A plain "Subwoofer" label becomes "Subwoofer 1" only when the floorplan also has a
          // "Subwoofer 2" label, so a single subwoofer keeps its plain name.
          if ( text == "Subwoofer" )
          {
            foreach ( string label in _PathLabels )
              if ( label == "Subwoofer 2" )
              {
                text += " 1";
                break;
              }
          }

          if ( _Prefs._ShowSpeakerInfo && node != null )
          {
            text += "   Delay: ";

            // The delay is read from state variable 1 of object 0xBEEF03 on the node's second
            // virtual device. Its value, cast to a byte, indexes the delay table that matches the
            // chosen units, so entries 0 to 255 can be reached.
            StateVariable sv = node.VirtualDevices[1].Objects[0xBEEF03].StateVariables[1];

            if ( DelayUnits == eUnits.MSec )
              text += String.Format( "{0:F} ms", DELAY_SECONDS[(byte)sv.Value] );
            else if ( DelayUnits == eUnits.Meters )
              text += String.Format( "{0:F} m", DELAY_METERS[(byte)sv.Value] );
            else if ( DelayUnits == eUnits.Feet )
              text += String.Format( "{0:F} ft", DELAY_FEET[(byte)sv.Value] );
          }

          // The else branch passes null, which removes the tooltip once the pointer leaves every
          // region.
          _ToolTip.SetToolTip( this, text );
        }
      }
      else
      {
        this.Cursor = Cursors.Arrow;
        _ToolTip.SetToolTip( this, null );
      }

      _ActiveIndex = index;
    }

    // ======================================================
    //
    // ======================================================
    public void CloseForm( Form form )
    {
      // Matches the popup by reference, closes it and nulls its slot, so MouseDown and
      // CloseAllSpeakerPopups then see it as gone. A form not found in _Forms is left open.
      int lp = 0;
      foreach ( Form f in _Forms )
      {
        if ( f == form )
        {
          f.Close();
          _Forms[lp] = null;
          break;
        }

        lp++;
      }
    }

    // ======================================================
    //
    // ======================================================
    private void timer_Tick( object sender, System.EventArgs e )
    {
      // Runs once: the tick ends RMC mode, repaints the floorplan, disables the timer and
      // re-enables the panels that were locked while it ran, then sets RMC's start state to 0.
      RMCMode = false;
      Invalidate();
      Update();

      Cursor = Cursors.Arrow;
      timer.Enabled = false;

      EQ.Enabled = true;
      RMC.Enabled = true;
      Source.Enabled = true;
      Volume.Enabled = true;
      RMC.StartChanged(0);
    }

    // ======================================================
    //
    // ======================================================
    private void OptionsTab_MouseDown(object sender, MouseEventArgs e)
    {
      // Only one Options window exists at a time; CloseOptions nulls the field so the next click
      // builds a new one.
      if (_Options == null)
      {
        _Options = new Options(this);
        _Options.Owner = this;

        // An empty saved position (0,0) means none was stored, so the window is centred on the
        // main form the same way as the speaker popups.
        if (_Prefs._OptionsPos.IsEmpty == true)
          _Options.Location = new Point(Location.X + ((Width / 2) - (_Options.Width / 2)),
                                        Location.Y + ((Height / 2) - (_Options.Height / 2)));
        else
          _Options.Location = _Prefs._OptionsPos;

        _Options.Show();
        _Options.Update();
      }
      else
        _Options.BringToFront();
    }    

    // ======================================================
    //
    // ======================================================
    public void CloseOptions()
    {
      // Expects _Options to be set. Nulling it lets OptionsTab_MouseDown create a new window next
      // time.
      _Options.Close();
      _Options = null;
    }

    // ======================================================
    //
    // ======================================================
    public void UpdateFloorplan()
    {
      // CurrentFloorplan -1 means no layout applies. Only a themed blank image is shown and every
      // solo and mute button and hit region is removed, so the mouse handlers find nothing.
      if ( CurrentFloorplan == -1 )
      {
        // Load blank floorplan
        string path = Application.StartupPath + "/Floorplans/Blank/";

        // The theme picks the image name: theme Sky gives <startup>/Floorplans/Blank/Sky.png. A
        // theme outside these four adds nothing, giving Blank/.png.
        switch ( CurrentTheame )
        {
          case eTheames.Blue: path += "Blue"; break;
          case eTheames.Orange: path += "Orange"; break;
          case eTheames.Sky: path += "Sky"; break;
          case eTheames.White: path += "White"; break;
        }

        path += ".png";

        // Image.FromFile keeps the file open until the image is disposed, so the picture is copied
        // into a new premultiplied 32-bit bitmap and the loaded one is disposed at once.
        Bitmap bmp = Image.FromFile( path ) as Bitmap;
        if ( bmp != null )
        {
          Bitmap bm = new Bitmap( bmp.Width, bmp.Height, PixelFormat.Format32bppPArgb );
          Graphics gr = Graphics.FromImage( bm );

          gr.DrawImage( bmp, 0, 0, bmp.Width, bmp.Height );
          gr.Dispose();
          bmp.Dispose();

          // Buttons are gathered first and removed in a second loop, since removing them from
          // Controls while enumerating Controls would change the collection under the enumerator.
          ArrayList list = new ArrayList();

          // Remove all the bottom buttons
          foreach ( Control control in Controls )
            if ( control is PushButton ) list.Add( control );

          foreach ( PushButton button in list )
          {
            // Handlers are detached before disposal. The -= works with a newly built delegate
            // because delegates compare equal by target and method.
            if ( button.Name == "Solo" )
              button.MouseDown -= new MouseEventHandler( this.Solo_MouseDown );
            else if ( button.Name == "Mute" )
              button.MouseDown -= new MouseEventHandler( this.Mute_MouseDown );
            
            button.Hide();
            Controls.Remove( button );
            button.Dispose();
          }

          // Labels, path and active index are cleared together to stay parallel; a stale index
          // could otherwise point past the new speaker list.
          _PathLabels.Clear();
          _PathData.Reset();
          _ActiveIndex = -1;

          // The old background is disposed only after the new one is assigned, so the form never
          // holds a disposed image.
          Image bkg = BackgroundImage;
          BackgroundImage = bm;
          if ( bkg != null ) bkg.Dispose();
        }
      }
      else
      {
        // Get current floorplan
        Floorplan floorplan = _Floorplans[CurrentFloorplan];

        FloorplanName.Text = floorplan.Name;

        // Load background
        string path = Application.StartupPath + "/" + floorplan.Path + "/Background";

        // Same naming as the blank case, but under the floorplan's own folder: a Path of P with
        // theme Orange gives <startup>/P/BackgroundOrange.png.
        switch ( CurrentTheame )
        {
          case eTheames.Blue: path += "Blue"; break;
          case eTheames.Orange: path += "Orange"; break;
          case eTheames.Sky: path += "Sky"; break;
          case eTheames.White: path += "White"; break;
        }

        path += ".png";

        Bitmap bmp = Image.FromFile( path ) as Bitmap;
        if ( bmp != null )
        {
          Bitmap bm = new Bitmap( bmp.Width, bmp.Height, PixelFormat.Format32bppPArgb );
          Graphics gr = Graphics.FromImage( bm );

          gr.DrawImage( bmp, 0, 0, bmp.Width, bmp.Height );
          gr.Dispose();
          bmp.Dispose();

          ArrayList list = new ArrayList();

          // Remove all the bottom buttons
          foreach ( Control control in Controls )
            if ( control is PushButton ) list.Add( control );

          foreach ( PushButton button in list )
          {
            if ( button.Name == "Solo" )
              button.MouseDown -= new MouseEventHandler( this.Solo_MouseDown );
            else if ( button.Name == "Mute" )
              button.MouseDown -= new MouseEventHandler( this.Mute_MouseDown );

            button.Hide();
            Controls.Remove( button );
            button.Dispose();
          }

          _PathLabels.Clear();
          _PathData.Reset();
          _ActiveIndex = -1;

          // Create and add the new bottom buttons
          foreach ( Speaker speaker in floorplan.Speakers )
          {
            // Each speaker gets a 10 by 10 solo button at speaker.Solo and a mute button at
            // speaker.Mute. Tag carries the Speaker so the click handlers and UpdateSoloMutes can
            // read its ID, and Name is what UpdateSoloMutes and the removal loop above match on.
            PushButton button = new PushButton();
            button.State = PushButton.eImageState.Unpressed;
            button.ButtonSize = PushButton.eImageSize.Small;
            button.BackColor = Color.Transparent;
            button.Location = speaker.Solo;
            button.Size = new Size( 10, 10 );
            button.Name = "Solo";
            button.Tag = speaker;
            button.Visible = true;
            button.Cursor = Cursors.Hand;
            button.Parent = this;
            button.MouseDown += new MouseEventHandler( Solo_MouseDown );
            // Buttons for speakers with no connected node are disabled; they are rebuilt with
            // fresh Enabled states the next time this method runs.
            if ( _Nodes[(int)speaker.Def - 1] == null ) button.Enabled = false;
            Controls.Add( button );

            button = new PushButton();
            button.State = PushButton.eImageState.Unpressed;
            button.ButtonSize = PushButton.eImageSize.Small;
            button.BackColor = Color.Transparent;
            button.Location = speaker.Mute;
            button.Size = new Size( 10, 10 );
            button.Name = "Mute";
            button.Tag = speaker;
            button.Visible = true;
            button.Cursor = Cursors.Hand;
            button.Parent = this;
            button.MouseDown += new MouseEventHandler( Mute_MouseDown );
            Controls.Add( button );
            if ( _Nodes[(int)speaker.Def - 1] == null ) button.Enabled = false;

            // SetMarkers ends the previous speaker's section before the next polygon is added, so
            // the first speaker needs no marker; GetActiveIndexAtPoint relies on exactly one
            // section per speaker.
            if ( _PathLabels.Count > 0 ) _PathData.SetMarkers();
            _PathData.AddPolygon( speaker.Region );
            // The order of SetMarkers, AddPolygon and this Add must stay in step with
            // floorplan.Speakers: marker section N, _PathLabels[N] and Speakers[N] all describe
            // the same speaker, and the hit test returns N.
            _PathLabels.Add( __SpeakerDescription[(int)speaker.Def] );
          }

          Image bkg = BackgroundImage;
          BackgroundImage = bm;
          if ( bkg != null ) bkg.Dispose();
        }

        // Volume's mute display is reset to 0 whenever a real floorplan is loaded.
        Volume.MuteChanged( (byte)0 );
      }
      // Adjust other displays
      if ( _Meters != null )
      {
        // An open meters window is closed and reopened through Volume_MetersClicked, so it is
        // recreated after the layout change; a closed one stays closed.
        _Meters.Close();
        _Meters = null;
        Volume_MetersClicked( this );
      }

      // The RMC display only gets a speaker list when a real floorplan is shown.
      if ( _RMCDisplay != null && CurrentFloorplan != -1 )
        _RMCDisplay.UpdateDisplay( _Floorplans[CurrentFloorplan].Speakers );

      UpdateSoloMutes();
      CheckSysMute();
      UpdatePanels();
    }   

    // ======================================================
    //
    // ======================================================
    public void UpdatePanels()
    {
      // Refreshes each panel from stored node state. Each of these does nothing while node slot 0
      // is empty, except that UpdateSoloMutes still reads mutes from the other speakers' nodes.
      UpdateEQ();
      UpdateRMC();
      UpdateSource();
      UpdateVolume();
      UpdateSoloMutes();
    }

    // ======================================================
    //
    // ======================================================
    private int GetActiveIndexAtPoint( Point point )
    {
      // Walks _PathData one marker section at a time. Because each speaker polygon is one closed
      // figure, SubpathCount equals the number of speakers, and the returned loop index lines up
      // with floorplan.Speakers and _PathLabels. The first section containing the point wins; an
      // empty path returns -1.
      using ( GraphicsPath segmentPath = new GraphicsPath() )
      using ( GraphicsPathIterator iterator = new GraphicsPathIterator( _PathData ) )
      {
        iterator.Rewind();

        for ( int lp = 0; lp < iterator.SubpathCount; lp++ )
        {
          iterator.NextMarker( segmentPath );

          if ( segmentPath.IsVisible( point ) )
            return lp;
        }
      }

      return -1;
    }

    // ======================================================
    //
    // ======================================================
    private void Solo_MouseDown( object sender, MouseEventArgs e )
    {
      // Toggles between Unpressed and Amber; value 1 requests solo on, 0 requests solo off.
      PushButton btn = (PushButton)sender;
      byte value = 0;

      if ( btn.State == PushButton.eImageState.Unpressed )
      {
        btn.State = PushButton.eImageState.Amber;
        value = 1;
      }
      else
        btn.State = PushButton.eImageState.Unpressed;

      // Is the speaker Soloed of DeSoloed?

      ushort address = (ushort)((Speaker)btn.Tag).Def;
      // Unlike mute, solo passes the raw speaker ID rather than the Def - 1 node slot;
      // UpdateSoloMutes reads the solo state back from node slot 0 at that same ID.
      SoloChanged( this, address, value );
    }

    // ======================================================
    //
    // ======================================================
    private void Mute_MouseDown( object sender, MouseEventArgs e )
    {
      // Toggles between Unpressed and Red; value 1 requests mute on, 0 requests mute off.
      PushButton btn = (PushButton)sender;
      byte value = 0;

      if ( btn.State == PushButton.eImageState.Unpressed )
      {
        btn.State = PushButton.eImageState.Red;
        value = 1;
      }
      else
        btn.State = PushButton.eImageState.Unpressed;

      // Is the speaker Muted of UnMuted?

      ushort address = (ushort)( (Speaker)btn.Tag ).Def;

      // Mute is held per speaker node, so the ID becomes the node slot: ID 3 uses _Nodes[2].
      address = (ushort)( address - 1 );
      Node node = _Nodes[address];

      MuteChanged( this, node, value );
    }    

    // ======================================================
    //
    // ======================================================
    private void LeftArrow_MouseDown( object sender, MouseEventArgs e )
    {
      // Steps back with wrap-around: with three floorplans, index 0 goes to 2, and -1 also lands
      // on the last one.
      int lastFloorplan = CurrentFloorplan - 1;

      if ( lastFloorplan < 0 )
        lastFloorplan = _Floorplans.Length - 1;

      CurrentFloorplan = lastFloorplan;
    }

    // ======================================================
    //
    // ======================================================
    private void RightArrow_MouseDown( object sender, MouseEventArgs e )
    {
      // Steps forward with wrap-around: with three floorplans, index 2 goes to 0, and -1 also goes
      // to 0.
      int nextFloorplan = CurrentFloorplan + 1;
      if ( nextFloorplan == _Floorplans.Length )
        nextFloorplan = 0;

      CurrentFloorplan = nextFloorplan;
    }

    #endregion

    #region Private Methods

    // ======================================================
    //
    // ======================================================
    private void FindFloorplan()
    {
      // While RMCMode is set, the current floorplan is kept.
      if ( RMCMode == true ) return;

      // Count variables
      int count = 0;

      // Get number of connected speakers
      foreach ( Node node in _Nodes )
        if ( node != null ) count++;

      // Go through all the valid configurations to see if one matches
      int lp = 0;
      bool found;
      bool match;
      // A configuration matches when its length equals the number of connected nodes and every
      // speaker ID in it equals some connected node's address. The first match wins, and its
      // position in _Configs is used as the floorplan index, so _Configs and _Floorplans are
      // expected in the same order. Example: nodes at addresses 1 and 2 give a count of 2, and a
      // two-entry configuration matches only if its IDs are 1 and 2.
      foreach ( eSpeakerID[] configuration in _Configs )
      {
        // Skip configurations that don't have the connected speaker count
        if ( configuration.Length == count )
        {
          found = true;

          // Go through to see if they all match
          foreach ( eSpeakerID speaker in configuration )
          {
            match = false;
            foreach ( Node node in _Nodes )
              if ( node != null && node.Address == (ushort)speaker ) { match = true; break; }

            if ( match == false )
            {
              found = false;
              break;
            }
          }

          if ( found == true )
          {
            CurrentFloorplan = lp;
            _ValidConfig = true;
            return;
          }
        }

        lp++;
      }

      // With no match, a connect still in progress (progress dialog open) shows the blank
      // floorplan, while an established connection falls back to the last floorplan.
      _ValidConfig = false;

      if ( _ProgressBar != null )
        CurrentFloorplan = -1;
      else
        CurrentFloorplan = _Floorplans.Length - 1;
    }

    // ======================================================
    //
    // ======================================================
    private void UpdateEQ()
    {
      // The global panel values are all read from node slot 0, the node at address 1.
      if ( _Nodes[0] != null )
      {
        // The HF corner value is shifted down by 136 before it is shown: a stored 136 reaches the
        // panel as 0.
        EQ.HFCornerChanged( (byte)( (byte)_Nodes[0].VirtualDevices[1].Objects[0xBEEF01].StateVariables[(ushort)eDSPStateVars.HFCorner].Value - 136 ) );
        EQ.HFGainChanged( _Nodes[0].VirtualDevices[1].Objects[0xBEEF01].StateVariables[(ushort)eDSPStateVars.HFLevel].Value );
        EQ.LFCornerChanged( _Nodes[0].VirtualDevices[1].Objects[0xBEEF01].StateVariables[(ushort)eDSPStateVars.LFCorner].Value );
        EQ.LFGainChanged( _Nodes[0].VirtualDevices[1].Objects[0xBEEF01].StateVariables[(ushort)eDSPStateVars.LFLevel].Value );
        EQ.OnOffChanged( _Nodes[0].VirtualDevices[1].Objects[0xBEEF01].StateVariables[0].Value );

      }
    }

    // ======================================================
    //
    // ======================================================
    private void UpdateRMC()
    {
      if ( _Nodes[0] != null )
      {
        // The panel value is the inverse of the stored start state: a start state of 1 shows as 0,
        // and any other value shows as 1.
        if ( (byte)_Nodes[0].VirtualDevices[1].Objects[0xBEEF0D].StateVariables[(ushort)eTSStateVars.SysRMCStartState].Value == 1 )
          RMC.BypassChanged( 0 );
        else
          RMC.BypassChanged( 1 );
      }
    }

    // ======================================================
    //
    // ======================================================
    private void UpdateSource()
    {
      if ( _Nodes[0] != null )
        Source.InputChanged( _Nodes[0].VirtualDevices[1].Objects[0xBEEF00].StateVariables[(ushort)eGlobalStateVars.AudioSource].Value );
    }

    // ======================================================
    //
    // ======================================================
    private void UpdateVolume()
    {
      if ( _Nodes[0] != null )
      {
        Volume.VolumeChanged( _Nodes[0].VirtualDevices[1].Objects[0xBEEF00].StateVariables[(ushort)eGlobalStateVars.Volume].Value );
        Volume.DimChanged( _Nodes[0].VirtualDevices[1].Objects[0xBEEF00].StateVariables[(ushort)eGlobalStateVars.Dim].Value );
      }
    }

    // ======================================================
    //
    // ======================================================
    public void UpdateSoloMutes()
    {
      // Solo state for every speaker is read from node slot 0, indexed by the speaker ID, while
      // mute state is read from each speaker's own node. When the node to read is missing, the
      // button keeps its current state.
      foreach ( Control control in this.Controls )
      {
        if ( control.Name == "Solo" )
        {
          ushort address = (ushort)( (Speaker)( (PushButton)control ).Tag ).Def;
          
          if ( _Nodes[0] != null )
          {
            if ( (byte)_Nodes[0].VirtualDevices[1].Objects[0xBEEF0D].StateVariables[address].Value == 1 )
              ( (PushButton)control ).State = PushButton.eImageState.Amber;
            else
              ( (PushButton)control ).State = PushButton.eImageState.Unpressed;
          }
        }
        else if ( control.Name == "Mute" )
        {
          ushort address = (ushort)( (Speaker)( (PushButton)control ).Tag ).Def;
          address = (ushort)( address - 1 );

          if ( _Nodes[address] != null )
          {
            if ( (byte)_Nodes[address].VirtualDevices[1].Objects[0xBEEF0D].StateVariables[(ushort)eTSStateVars.OutputMute].Value == 1 )
              ( (PushButton)control ).State = PushButton.eImageState.Red;
            else
              ( (PushButton)control ).State = PushButton.eImageState.Unpressed;
          }
        }
      }
    }
    // ======================================================
    //
    // ======================================================
    public void UpdateSubImages()
    {
    }
    // ======================================================
    //
    // ======================================================
    public void CloseAllSpeakerPopups()
    {
      // Covers the ten popup slots, one for each node address from 1 to 10.
      for ( int lp = 0; lp < 10; lp++ )
      {
        if ( _Forms[lp] != null )
          CloseForm( _Forms[lp] );
      }
    }

    // ======================================================
    //
    // ======================================================
    public bool LoadPreferences()
    {
      FileStream file = null;
      try
      {
        // Reads Preferences.xml from the startup folder. Any failure, including a missing file,
        // returns false and leaves _Prefs as it was, and the finally block closes the stream on
        // every path.
        XmlSerializer s = new XmlSerializer( typeof( Preferences ) );

        string path = Application.StartupPath;
        path += "\\Preferences.xml";

        file = new FileStream( path, FileMode.Open );

        _Prefs = (Preferences)s.Deserialize( file );

        return true;
      }
      catch ( Exception )
      {
        return false;
      }
      finally
      {
        if ( file != null )
          file.Close();
      }
    }

    // ======================================================
    // 
    // ======================================================
    public bool SavePreferences()
    {
      TextWriter file = null;
      try
      {
        XmlSerializer s = new XmlSerializer( typeof( Preferences ) );
        // StreamWriter creates or overwrites the file. Any failure returns false, and the writer
        // is closed either way.
        file = new StreamWriter( Application.StartupPath + "\\Preferences.xml" );
        s.Serialize( file, _Prefs );

        return true;
      }
      catch ( Exception )
      {
        return false;
      }
      finally
      {
        if ( file != null )
          file.Close();
      }
    }

    // ======================================================
    //
    // ======================================================
    private void ConnectNetwork()
    {
      // Does nothing while a network already exists.
      if ( _Network == null )
      {
        _Network = new Network();

        _Network.NetworkConnectionInactive += new Network.NetworkConnectionInactiveHandler( NetworkConnectionInactive );
        try
        {
          // If the USB device cannot be opened, the network is dropped and the app switches to
          // demo mode, telling the Options window if one is open; no messaging or send thread is
          // started.
          _Network.OpenUSBConnection( 4624, 1024, 80 );
          bDeviceArrival = true;
        }
        catch ( Exception )
        {
          MessageBox.Show( "USB Device not found.  Please verify that the USB cable is connected to the left front\nspeaker and your computer.  LSR4300 Control Center will continue in demo mode.",
                           "USB Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning );

          _Network = null;

          DemoMode = true;
          if ( _Options != null ) _Options.UpdateDemoMode();

          return;
        }

        // Messaging runs over a GUI connection at address (80, 0), and its events are hooked
        // before Start is called.
        _Messaging = new TSMessaging( this, _Network.OpenGUIConnection(new IQNetAddress(80, 0)), new AccessControlInfo() );
        _Messaging.ReceiveDiscoInfo += new IQMessaging.ReceiveDiscoHandler( ReceiveDiscoInfo );
        _Messaging.ReceiveGetAttributesInfo += new IQMessaging.ReceiveGetAttributesInfoHandler( ReceiveGetAttributesInfo );
        _Messaging.ReceiveMultiSvSet += new IQMessaging.ReceiveMultiSvSetHandler( ReceiveMultiSvSet );
        _Messaging.ReceiveMultiSvGetInfo += new IQMessaging.ReceiveMultiSvGetInfoHandler( ReceiveMultiSvGetInfo );
        _Messaging.HandleCustomMessage += new IQMessaging.HandleCustomMessageHandler( HandleCustomMessage );

        // _SendThread is set before the thread starts; DisconnectNetwork clears it and then waits
        // up to one second for the thread to finish.
        _SVSendThread = new Thread( new ThreadStart( SVSend ) );
        _SVSendThread.Priority = ThreadPriority.BelowNormal;
        _SVSendThread.Name = "SVSendThread";
        _SendThread = true;
        _SVSendThread.Start();

        _Messaging.Start();

        // Any earlier progress dialog is closed first. The new one is given the saved connect
        // timeout and calls ProgressTimeOut when it fires, while ReceiveGetAttributesInfo closes
        // it once a valid configuration is found.
        if ( _ProgressBar != null )
        {
          _ProgressBar.Close();
          _ProgressBar = null;
        }

        _ProgressBar = new ConnectProgress( _Prefs._ConnectTimeOut );
        _ProgressBar.Location = new Point( Location.X + ( ( Width / 2 ) - ( _ProgressBar.Width / 2 ) ),
                                           Location.Y + ( ( Height / 2 ) - ( _ProgressBar.Height / 2 ) ) );

        _ProgressBar.Owner = this;
        _ProgressBar.TimeOut += new ConnectProgress.ProgressTimeOutHandler( ProgressTimeOut );
        _ProgressBar.Show();
      }
    }

    // =======================================================
    //
    // =======================================================
    private void ProgressTimeOut()
    {
      // Runs when connecting takes too long: the dialog is closed and the app enters demo mode,
      // updating the Options window if it is open.
      if ( _ProgressBar != null )
      {
        _ProgressBar.Close();
        _ProgressBar = null;
      }

      MessageBox.Show( "Could not connect to USB Device.  Please verify that the USB cable is connected to the left front\nspeaker and your computer.  LSR4300 Control Center will continue in demo mode.",
                       "USB Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Warning );

      DemoMode = true;
      if ( _Options != null ) _Options.UpdateDemoMode();
    }

    // ======================================================
    //
    // ======================================================
    private void DisconnectNetwork( bool withGoodbye )
    {
      // _bDisconnecting stops a second call from tearing down while one is already under way.
      if ( _Network != null && _bDisconnecting == false )
      {
        _bDisconnecting = true;

        if ( withGoodbye == true )
        {
          // A goodbye to address 65535 is sent first and given 500 ms before teardown continues.
          _Messaging.SendGoodbye( new IQNetAddress( 65535 ) );
          Thread.Sleep( 500 );
        }

        // Handlers are removed so events stop reaching this form before the messaging is stopped.
        // The send thread is then signalled and waited on for up to one second.
        _Messaging.ReceiveDiscoInfo -= new IQMessaging.ReceiveDiscoHandler( ReceiveDiscoInfo );
        _Messaging.ReceiveGetAttributesInfo -= new IQMessaging.ReceiveGetAttributesInfoHandler( ReceiveGetAttributesInfo );
        _Messaging.ReceiveMultiSvSet -= new IQMessaging.ReceiveMultiSvSetHandler( ReceiveMultiSvSet );
        _Messaging.ReceiveMultiSvGetInfo -= new IQMessaging.ReceiveMultiSvGetInfoHandler( ReceiveMultiSvGetInfo );
        _Messaging.HandleCustomMessage -= new IQMessaging.HandleCustomMessageHandler( HandleCustomMessage );
        _SendThread = false;
        _SVSendThread.Join( 1000 );

        _Messaging.Stop();
        _Messaging = null;

        _Network.NetworkConnectionInactive -= new Network.NetworkConnectionInactiveHandler( NetworkConnectionInactive );
        _Network.CloseAllConnections();

        _Network = null;
        this._bDisconnecting = false;
      }
    }

    // ======================================================
    //
    // ======================================================
    private void NetworkConnectionInactive( ushort ConnectionNum )
    {
      // Each ConnectionInactive subscriber is queued with BeginInvoke, so it runs later on the
      // form's thread rather than inside the network callback.
      foreach ( ConnectionInactiveHandler handler in ConnectionInactive.GetInvocationList() )
        BeginInvoke( handler, new object[] { ConnectionNum } );   
    }

    // ======================================================
    //
    // ======================================================
    private void LostConnection( ushort connection )
    {
      // Connection numbers outside 1 to 10 are ignored; number N uses slot N - 1.
      if ( connection < 1 || connection > 10 ) return;

      if (_Forms[connection - 1] != null) CloseForm(_Forms[connection - 1]);

      // Losing any speaker closes the RMC display if it is open.
      if ( _RMCDisplay != null )
      {
        _RMCDisplay.Close();
        _RMCDisplay = null;
      }

      if ( _Nodes[connection - 1] != null )
      {
        _Nodes[connection - 1].Dispose();
        _Nodes[connection - 1] = null;
        // Clearing the attribute flag lets the next discovery from that address request attributes
        // again. FindFloorplan then picks a layout for the speakers still connected.
        _GetAttributes[connection - 1] = false;

        FindFloorplan();
      }
    }
    #endregion

    #region IQMessaging Events

    // ======================================================
    //
    // ======================================================
    private void ReceiveDiscoInfo( ushort Node, byte Cost, GUID_BLOCK_TYPE Guid, uint MaxMessageSize, byte NetworkID, 
                                   IQNetAddress Dest, IQNetAddress Src, ushort Flags, INetInfo netInfo )
    {
      // Send get attributes
      if ( Node >= 1 && Node <= 10 && _Nodes[Node - 1] == null )
      {
        // Attributes are requested for each discovery of an unknown address until a reply arrives:
        // ReceiveGetAttributesInfo sets the flag, and later discoveries send nothing until
        // LostConnection clears it.
        if ( _GetAttributes[Node - 1] == false )
          _Messaging.SendGetAttributes( new ushort[] { 0 }, new IQNetAddress( Node ) );
      }
    }

    // ======================================================
    // Create our node
    // ======================================================
    private void ReceiveGetAttributesInfo( ATTRIB_DATA[] Attributes, IQNetAddress Dest, IQNetAddress Src, ushort Flags )
    {
      if ( Src.node >= 1 && Src.node <= 10 && _Nodes[Src.node - 1] == null )
      {
        // The flag is set before the type is checked, so even a speaker of unrecognised type is
        // not asked again.
        _GetAttributes[Src.node - 1] = true;

        // Attribute 0 gives the speaker type: "6", "8" and "c" create nodes with 6, 8 and 12. Any
        // other value creates no node and shows a warning.
        if ( (string)Attributes[0].Val == "6" )
        {
          _Nodes[Src.node - 1] = new NodeTS( 6, Src.node, true, _Messaging );
          _Nodes[Src.node - 1].Model = "LSR4326P";
        }
        else if ( (string)Attributes[0].Val == "8" )
        {
          _Nodes[Src.node - 1] = new NodeTS( 8, Src.node, true, _Messaging );
          _Nodes[Src.node - 1].Model = "LSR4328P";
        }
        else if ( (string)Attributes[0].Val == "c" )
        {
          _Nodes[Src.node - 1] = new NodeTS( 12, Src.node, true, _Messaging );
          _Nodes[Src.node - 1].Model = "LSR4312SP";
        }
        else
          MessageBox.Show( "One or more of your speakers is not fully initialized.  Please reflash your speakers to set their type properly" );

        // With the node in place, the floorplan is chosen again; the connect dialog closes only
        // once the connected set matches a configuration.
        CheckRMCGraph();
        FindFloorplan();

        // Remove Connect dialog
        if ( _ValidConfig == true )
        {
          if ( _ProgressBar != null )
          {
            _ProgressBar.Close();
            _ProgressBar = null;
          }
        }

        UpdateSoloMutes();
        CheckSysMute();
      }
    }

    // ======================================================
    // Update the state variables
    // ======================================================
    private void ReceiveMultiSvSet( SV_DATA_VAL[] SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags )
    {
      // Each SvSet subscriber is queued with BeginInvoke on the form's thread, receiving the
      // values and their source.
      foreach ( SvSetHandler handler in SvSet.GetInvocationList() )
        BeginInvoke( handler, new object[] { SVs, Src } );
    }

    // ======================================================
    // Process Bulk Transfers and Auto Send variable updates
    // ======================================================
    private void Multicast_SvSet( SV_DATA_VAL[] SVs, IQNetAddress Src )
    {
      // Passes is_multi as false; ReceiveMultiSvGetInfo passes true and calls straight through
      // without BeginInvoke.
      ProcessIncommingSVs( SVs, Src, false );
    }

    // ======================================================
    // Process variable updates
    // ======================================================
    private void ReceiveMultiSvGetInfo( SV_DATA_VAL[] SVs, IQNetAddress Dest, IQNetAddress Src, ushort Flags )
    {
      ProcessIncommingSVs( SVs, Src, true );   
    }

    // ======================================================
    // Process incomming state variable changes
    // ======================================================
    void ProcessIncommingSVs( SV_DATA_VAL[] SVs, IQNetAddress Src, bool is_multi )
    {
      // Routes a batch by its source object. Only the first matching branch runs, and batches for
      // any other object are dropped; object 0x1BEEF01 is only handled when it comes from node 1.
      if ( SVs == null || Src == null ) return;

      // Values from a node outside 1 to 10, or one that has not been created yet, are dropped.
      if ( Src.node < 1 || Src.node > 10 || _Nodes[Src.node - 1] == null ) return;

      // Process Amp HW
      if ( Src.obj == 0x1BEEF00 )
        Process_CFX_00( SVs, Src );
      // Process Speaker Device
      else if ( Src.node == 1 && Src.obj == 0x1BEEF01 )
        Process_CFX_01( SVs, Src );
      // Process EQ
      else if ( Src.obj == 0x1BEEF04 )
        Process_CFX_04( SVs, Src );
      // Process RMC
      else if ( Src.obj == 0x1BEEF0A )
        Process_CFX_0A( SVs, Src );
      // Process DynDelay Device
      else if ( Src.obj == 0x1BEEF0D )
        Process_CFX_0D( SVs, Src );
      // Process Xover2 Device
      else if ( Src.obj == 0x1BEEF0E )
        Process_CFX_0E( SVs, Src );
      // Process Xover3 Device
      else if ( Src.obj == 0x1BEEF0F )
        Process_CFX_0F( SVs, Src );

      return;
    }
    #endregion
  }
}
