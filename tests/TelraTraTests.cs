/*
 * These xUnit tests exercise the static cursor slots of TelraTra and the buttons of the demo form.
 * Every test reads or changes the same shared slots, so tests that replace a slot put back or
 * refill what later tests expect. The helpers click a form button by name, check that a cursor is
 * really loaded, and gather the distinct cursors that repeated draws return.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelveVo.TelraTra;
using Xunit;

// The cursor slots are static and shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TelraTraTests
{
	public class TelraTraTests
	{
		/// <summary>
		/// Only direct children of the form are searched, so a button nested in a panel would not
		/// be found and indexing the empty result would throw.
		/// </summary>
		static void Click(Form form, string buttonName)
		{
			((Button)form.Controls.Find(buttonName, false)[0]).PerformClick();
		}

		/// <summary>
		/// A cursor counts as loaded only if it is not null, is not the Cursors.Default fallback
		/// and has a native handle.
		/// </summary>
		static void AssertLoaded(Cursor cursor)
		{
			Assert.NotNull(cursor);
			Assert.NotSame(Cursors.Default, cursor);
			Assert.NotEqual(IntPtr.Zero, cursor.Handle);
		}

		// 150 draws from a pool of ten miss one of them about once in a million runs.
		static HashSet<Cursor> Draws(Func<Cursor> draw)
		{
			var drawn = new HashSet<Cursor>();
			for (int i = 0; i < 150; i++)
			{
				Cursor cursor = draw();
				AssertLoaded(cursor);
				drawn.Add(cursor);
			}
			return drawn;
		}

		[Fact]
		public void EmptySlotsGiveTheSystemCursorsAndSetOrUnsetChangesThem()
		{
			// This walks the enum range from AppStarting to WaitCursor by name. Each name must
			// match a property of Cursors, or GetProperty returns null and the test throws.
			for (var slot = TelraTra.Cursors.AppStarting; slot <= TelraTra.Cursors.WaitCursor; slot++)
			{
				TelraTra.UnsetCursor(slot);
				Assert.Same(typeof(Cursors).GetProperty(slot.ToString()).GetValue(null), TelraTra.GetCursor(slot));
			}
			// The loaded grab cursor is kept so that it can be restored at the end for the tests
			// that follow.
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
			// None of these three calls (a blank name, a missing .cur file and a missing .ani file
			// with other flags) may replace the slot.
			TelraTra.SetCursor(TelraTra.Cursors._Normal, true, "  ", true);
			TelraTra.SetCursor(TelraTra.Cursors._Normal, false, "NoSuchCursor.cur", true);
			TelraTra.SetCursor(TelraTra.Cursors._Normal, true, "NoSuchCursor.ani", false);
			Assert.Same(normal, TelraTra.GetCursor(TelraTra.Cursors._Normal));
		}

		[Fact]
		public void MissingFileOrResourceGivesNullOrDefault()
		{
			// On failure, the flag passed here decides the result: true gives null and false gives
			// Cursors.Default.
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

		[Fact]
		public void StaticConstructorFillsTheCustomSlotsFromTheLibrary()
		{
			// An instance left to the collector must not clear the shared slots.
			try
			{
				// The call may throw MissingMethodException when there is no public parameterless
				// constructor. The exception is swallowed so the slot checks still run.
				Activator.CreateInstance(typeof(TelraTra));
			}
			catch (MissingMethodException)
			{
			}
			// Collecting and waiting on finalizers makes any finalizer of that instance run before
			// the slots are checked.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			AssertLoaded(TelraTra.GetCursor(TelraTra.Cursors._Busy));
			AssertLoaded(TelraTra.GetCursor(TelraTra.Cursors._Grab));
			AssertLoaded(TelraTra.GetCursor(TelraTra.Cursors._GrabRelease));
			AssertLoaded(TelraTra.GetCursor(TelraTra.Cursors._Normal));
		}

		[Theory]
		[InlineData("btnHamsterWheel")]
		[InlineData("btnBarber")]
		[InlineData("btnDinosaur")]
		[InlineData("btnPorkyPig")]
		public void ResourceAndFileButtonsSetLoadedCursors(string buttonName)
		{
			using (var form = new Demo_TelraTra.Form1())
			{
				form.Show();
				Click(form, buttonName);
				AssertLoaded(form.Cursor);
			}
		}

		[Fact]
		public void BusyAndWaitCursorButtonsSetWhatLoadRegistered()
		{
			Cursor busy = TelraTra.GetCursor(TelraTra.Cursors._Busy);
			using (var form = new Demo_TelraTra.Form1())
			{
				form.Show();
				Click(form, "btnBusy");
				AssertLoaded(form.Cursor);
				// Clicking Busy puts a new cursor in the _Busy slot, and the form shows that new
				// slot value.
				Assert.NotSame(busy, form.Cursor);
				Assert.Same(TelraTra.GetCursor(TelraTra.Cursors._Busy), form.Cursor);
				// Setting the system wait cursor first shows that btnWaitCursor then changes the
				// form's cursor away from it.
				Click(form, "btnWindows_WaitCursor");
				Click(form, "btnWaitCursor");
				AssertLoaded(form.Cursor);
				Assert.NotSame(Cursors.WaitCursor, form.Cursor);
			}
		}

		[Fact]
		public void RandomButtonDrawsFromThePoolThatLoadAndInitCursorFill()
		{
			using (var form = new Demo_TelraTra.Form1())
			{
				form.Show();
				Assert.Equal(10, Draws(() => { Click(form, "btnRandom"); return form.Cursor; }).Count);
			}
			// Unsetting empties the pool slot back to Default before InitCursor_X refills it with
			// a pool of seven.
			TelraTra.UnsetCursor(TelraTra.Cursors._X_Random_Busy);
			Assert.Same(Cursors.Default, TelraTra.GetCursor(TelraTra.Cursors._X_Random_Busy));
			TelraTra.InitCursor_X(TelraTra.Cursors._X_Random_Busy);
			Assert.Equal(7, Draws(() => TelraTra.GetCursor(TelraTra.Cursors._X_Random_Busy)).Count);
		}

		[Fact]
		public void ResourceLookupsFindByCaseAndByCatchRoute()
		{
			// The upper-cased name loads when the third argument is false and gives null when it
			// is true.
			AssertLoaded(TelraTra.FromResource(false, "HAMSTERWHEEL.ani", false, true));
			Assert.Null(TelraTra.FromResource(false, "HAMSTERWHEEL.ani", true, true));
			AssertLoaded(TelraTra.FromResource(false, "AnimatedContent.cur", true, true));
		}

		[Fact]
		public void ResourcesManifestListsTheCursorResourcesSorted()
		{
			Assert.Equal(new[] { "TelraTraTests.AnimatedContent.cur" }, TelraTra.ResourcesManifest(true).ToArray());
			// The expected order ignores case: arrow_l comes before BlindMouse, and busy_l comes
			// after it.
			string[] library = { "arrow_l.cur", "arrow_l_blue.cur", "BlindMouse.ani", "busy_l.cur", "counter.ani",
				"Cow_chewing.ani", "EarlyBird.ani", "FlyingPig.ani", "HamsterWheel.ani", "HamtonJPig3.cur", "HorseRider.ani",
				"PanToolCursor.cur", "PanToolCursorMouseDown.cur", "PorkyPig.cur" };
			Assert.Equal(Array.ConvertAll(library, name => "WelveVo.TelraTra.Cursors." + name), TelraTra.ResourcesManifest(false).ToArray());
		}
	}
}
