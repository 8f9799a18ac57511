// Stand-in for the maker's library (see README): the trace window that lists the messages a program hands it.
using System.Windows.Forms;

namespace TELTANEX.VALRIBEX.Networking
{
	public class IQTrace : Form
	{
		public enum IQDirection
		{
			In,
			Out
		}

		public class IQTraceMessageItem
		{
			public IQDirection _Dir;
			public string _sMessageName;
			public int _nLength;
			public IQNetAddress _From;
			public IQNetAddress _To;
			public IQNetHeader _frameHeader;
			public string _sMessageData;
			public bool _bDispatched;
			public string _sFrameData;

			public override string ToString()
			{
				return _Dir + "  " + _sMessageName + "  " + _From + " -> " + _To + "  " + _nLength + " bytes";
			}
		}

		private ListBox _List = new ListBox();
		private TextBox _Data = new TextBox();

		public IQTrace()
		{
			Text = "Network Trace";
			Size = new System.Drawing.Size(520, 400);
			_Data.Multiline = true;
			_Data.ReadOnly = true;
			_Data.ScrollBars = ScrollBars.Vertical;
			_Data.Dock = DockStyle.Bottom;
			_Data.Height = 150;
			_List.Dock = DockStyle.Fill;
			_List.SelectedIndexChanged += delegate
			{
				IQTraceMessageItem item = _List.SelectedItem as IQTraceMessageItem;
				_Data.Text = item == null ? "" : item._sMessageData + item._sFrameData;
			};
			Controls.Add(_List);
			Controls.Add(_Data);
		}

		public void AddMessageItem(IQTraceMessageItem item)
		{
			_List.Items.Add(item);
		}
	}
}
