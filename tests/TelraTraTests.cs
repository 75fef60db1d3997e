using System.Windows.Forms;
using WelveVo.TelraTra;
using Xunit;

// The cursor slots are static and shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelraTraTests
{
	public class TelraTraTests
	{
		static void Click(Form form, string buttonName)
		{
			((Button)form.Controls.Find(buttonName, false)[0]).PerformClick();
		}

		[Fact]
		public void EmptySlotsGiveTheSystemCursorsAndSetOrUnsetChangesThem()
		{
			for (var slot = TelraTra.Cursors.AppStarting; slot <= TelraTra.Cursors.WaitCursor; slot++)
			{
				TelraTra.UnsetCursor(slot);
				Assert.Same(typeof(Cursors).GetProperty(slot.ToString()).GetValue(null), TelraTra.GetCursor(slot));
			}
			Cursor grab = TelraTra.GetCursor(TelraTra.Cursors._Grab);
			TelraTra.UnsetCursor(TelraTra.Cursors._Grab);
			Assert.Same(Cursors.Default, TelraTra.GetCursor(TelraTra.Cursors._Grab));
			TelraTra.SetCursor(TelraTra.Cursors._Grab, Cursors.Hand);
			Assert.Same(Cursors.Hand, TelraTra.GetCursor(TelraTra.Cursors._Grab));
			TelraTra.SetCursor(TelraTra.Cursors._Grab, grab);
		}

		[Fact]
		public void BlankOrUnknownNameLeavesTheSlotAsItWas()
		{
			Cursor normal = TelraTra.GetCursor(TelraTra.Cursors._Normal);
			TelraTra.SetCursor(TelraTra.Cursors._Normal, true, "  ", true);
			TelraTra.SetCursor(TelraTra.Cursors._Normal, false, "NoSuchCursor.cur", true);
			TelraTra.SetCursor(TelraTra.Cursors._Normal, true, "NoSuchCursor.ani", false);
			Assert.Same(normal, TelraTra.GetCursor(TelraTra.Cursors._Normal));
		}

		[Fact]
		public void MissingFileOrResourceGivesNullOrDefault()
		{
			Assert.Null(TelraTra.FromFile("NoSuchCursor.ani", true));
			Assert.Same(Cursors.Default, TelraTra.FromFile("NoSuchCursor.ani", false));
			Assert.Null(TelraTra.FromResource(true, "NoSuchCursor.ani", true, true));
			Assert.Same(Cursors.Default, TelraTra.FromResource(false, "NoSuchCursor.cur", false, false));
		}

		[Fact]
		public void WindowsButtonsSetTheSystemCursors()
		{
			using (var form = new Demo_TelraTra.Form1())
			{
				form.Show();
				Click(form, "btnWindows_WaitCursor");
				Assert.Same(Cursors.WaitCursor, form.Cursor);
				Click(form, "btnWindows_Default");
				Assert.Same(Cursors.Default, form.Cursor);
			}
		}
	}
}
