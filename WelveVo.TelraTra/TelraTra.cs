/*
 * Keeps one process-wide table of mouse cursors, with a slot for each value of the Cursors enum,
 * plus a pool of busy cursors from which one is drawn at random. Custom cursors come from embedded
 * .cur or .ani resources, or from files. Resources are located through the stack frame of the
 * calling code. Animated or forced-colour ones are written to a temporary file and loaded with the
 * Windows LoadCursorFromFileW call, while plain .cur streams are first tried with the WinForms
 * Cursor stream constructor. The static constructor fills the busy, grab and normal slots.
 * SetCursor and UnsetCursor change slots or the pool, and GetCursor reads them under one shared
 * lock, falling back to the WinForms built-in cursors for empty slots.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace WelveVo.TelraTra
{
	[ToolboxItem(false)]
	public class TelraTra
	{
		/// <summary>
		/// The first five values name slots this class fills itself, or the random pool. The rest
		/// mirror WinForms built-ins. Each value is also the index of its slot, so the 33 values
		/// give slots 0 to 32.
		/// </summary>
		public enum Cursors: int
		{
			_Busy = 0, _Grab = 1, _GrabRelease = 2, _Normal = 3, _X_Random_Busy = 4,
			AppStarting, Arrow, Cross, Default, Hand, Help, HSplit, IBeam, No,
			NoMove2D, NoMoveHoriz, NoMoveVert, PanEast, PanNE, PanNorth,
			PanNW, PanSE, PanSouth, PanSW, PanWest, SizeAll, SizeNESW, SizeNS,
			SizeNWSE, SizeWE, UpArrow, VSplit, WaitCursor
		}
		/// <summary>
		/// Shared by every random pick from the busy pool and used only inside GetCursor's lock.
		/// </summary>
		static Random _X_Random = new Random();
		/// <summary>
		/// Sized in the static constructor to the enum's value count; a null slot makes GetCursor
		/// return a built-in cursor instead.
		/// </summary>
		static Cursor[]? theCursors;
		/// <summary>
		/// Pool for _X_Random_Busy: SetCursor appends to it instead of writing a slot, and
		/// UnsetCursor or InitCursor_X replace it with a new empty list.
		/// </summary>
		static ArrayList? theCursors_X_Random_Busy = new ArrayList();
		// The slots and the pool are read and changed under this one lock.
		static readonly object mutex_Cursors = new object[0];

        /// <summary>
        /// Returns a cursor handle for a file path, animated .ani included, or zero when the file
        /// cannot be loaded.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "LoadCursorFromFileW", CharSet = CharSet.Unicode)]
        static extern IntPtr LoadCursorFromFile(string str);

        /// <summary>
        /// Runs once before the first static member is used. The busy cursor is chosen by the
        /// lower-cased login name. While the slot stays null, an animated choice and then a
        /// monochrome one are tried, so a missing resource only moves on to the next choice. The
        /// grab cursors get no such fallback and may stay null, in which case GetCursor returns
        /// Cursors.Default for them.
        /// </summary>
        static TelraTra()
        {
            theCursors = new Cursor[Enum.GetValues(typeof(Cursors)).Length];

            if (Environment.UserName.ToLower() == "jsmith")
                SetCursor(Cursors._Busy, true, "Cursors.HorseRider.ani", true);
            else if (Environment.UserName.ToLower() == "mjones")
                SetCursor(Cursors._Busy, true, "Cursors.PorkyPig.cur", true);
            else
                SetCursor(Cursors._Busy, true, "Cursors.HamsterWheel.ani", true);

            if (theCursors[(int)Cursors._Busy] is null) SetCursor(Cursors._Busy, true, "Cursors.counter.ani", true);
            if (theCursors[(int)Cursors._Busy] is null) SetCursor(Cursors._Busy, false, "Cursors.busy_l.cur", true);

            SetCursor(Cursors._Grab, false, "Cursors.PanToolCursorMouseDown.cur", true);     // https://en.tutsplus.com/tutorials/cursors-for-all-tastes-and-gestures--cms-35399
            SetCursor(Cursors._GrabRelease, false, "Cursors.PanToolCursor.cur", true);

            if (Environment.UserName.ToLower() == "mjones")
                SetCursor(Cursors._Normal, true, "HamtonJPig3.cur", true);
            else
                SetCursor(Cursors._Normal, true, "Cursors.arrow_l_blue.cur", true);          // https://icon-icons.com/downloadimage.php?id=18815&root=270398/CUR/48x48
            if (theCursors[(int)Cursors._Normal] is null) SetCursor(Cursors._Normal, false, "Cursors.arrow_l.cur", true);
        }
		// Only the static members are used. An instance's finalizer would clear the shared slots.
		private TelraTra()
		{
		}
		~TelraTra()
		{
			// Empties the pool before dropping the reference, then nulls every slot and finally
			// the slot array itself.
			UnsetCursor_X(theCursors_X_Random_Busy);
			theCursors_X_Random_Busy = null;
			for (int a = 0, loopTo = theCursors.Length - 1; a <= loopTo; a++)
                theCursors[a] = null;
            theCursors = null;
        }
		/// <summary>
		/// Returns a random pool entry for _X_Random_Busy, the stored cursor when its slot is set,
		/// and otherwise the matching WinForms built-in. For example, Hand with an empty slot
		/// yields Cursors.Hand, while _Grab with an empty slot reaches the default case and yields
		/// Cursors.Default.
		/// </summary>
		public static Cursor GetCursor(Cursors whichCursor)
		{
			Cursor GetCursor;
			lock (mutex_Cursors)
			{
				if (whichCursor == Cursors._X_Random_Busy)
					return GetCursor_X_Random(theCursors_X_Random_Busy);
				else if (theCursors[(int)whichCursor] is not null)
					return theCursors[(int)whichCursor];
				else
				{
					GetCursor = null;
					switch (whichCursor)
					{
						case Cursors.AppStarting:
							{
								GetCursor = System.Windows.Forms.Cursors.AppStarting;
								break;
							}
						case Cursors.Arrow:
							{
								GetCursor = System.Windows.Forms.Cursors.Arrow;
								break;
							}
						case Cursors.Cross:
							{
								GetCursor = System.Windows.Forms.Cursors.Cross;
								break;
							}
						case Cursors.Default:
							{
								GetCursor = System.Windows.Forms.Cursors.Default;
								break;
							}
						case Cursors.Hand:
							{
								GetCursor = System.Windows.Forms.Cursors.Hand;
								break;
							}
						case Cursors.Help:
							{
								GetCursor = System.Windows.Forms.Cursors.Help;
								break;
							}
						case Cursors.HSplit:
							{
								GetCursor = System.Windows.Forms.Cursors.HSplit;
								break;
							}
						case Cursors.IBeam:
							{
								GetCursor = System.Windows.Forms.Cursors.IBeam;
								break;
							}
						case Cursors.No:
							{
								GetCursor = System.Windows.Forms.Cursors.No;
								break;
							}
						case Cursors.NoMove2D:
							{
								GetCursor = System.Windows.Forms.Cursors.NoMove2D;
								break;
							}
						case Cursors.NoMoveHoriz:
							{
								GetCursor = System.Windows.Forms.Cursors.NoMoveHoriz;
								break;
							}
						case Cursors.NoMoveVert:
							{
								GetCursor = System.Windows.Forms.Cursors.NoMoveVert;
								break;
							}
						case Cursors.PanEast:
							{
								GetCursor = System.Windows.Forms.Cursors.PanEast;
								break;
							}
						case Cursors.PanNE:
							{
								GetCursor = System.Windows.Forms.Cursors.PanNE;
								break;
							}
						case Cursors.PanNorth:
							{
								GetCursor = System.Windows.Forms.Cursors.PanNorth;
								break;
							}
						case Cursors.PanNW:
							{
								GetCursor = System.Windows.Forms.Cursors.PanNW;
								break;
							}
						case Cursors.PanSE:
							{
								GetCursor = System.Windows.Forms.Cursors.PanSE;
								break;
							}
						case Cursors.PanSouth:
							{
								GetCursor = System.Windows.Forms.Cursors.PanSouth;
								break;
							}
						case Cursors.PanSW:
							{
								GetCursor = System.Windows.Forms.Cursors.PanSW;
								break;
							}
						case Cursors.PanWest:
							{
								GetCursor = System.Windows.Forms.Cursors.PanWest;
								break;
							}
						case Cursors.SizeAll:
							{
								GetCursor = System.Windows.Forms.Cursors.SizeAll;
								break;
							}
						case Cursors.SizeNESW:
							{
								GetCursor = System.Windows.Forms.Cursors.SizeNESW;
								break;
							}
						case Cursors.SizeNS:
							{
								GetCursor = System.Windows.Forms.Cursors.SizeNS;
								break;
							}
						case Cursors.SizeNWSE:
							{
								GetCursor = System.Windows.Forms.Cursors.SizeNWSE;
								break;
							}
						case Cursors.SizeWE:
							{
								GetCursor = System.Windows.Forms.Cursors.SizeWE;
								break;
							}
						case Cursors.UpArrow:
							{
								GetCursor = System.Windows.Forms.Cursors.UpArrow;
								break;
							}
						case Cursors.VSplit:
							{
								GetCursor = System.Windows.Forms.Cursors.VSplit;
								break;
							}
						case Cursors.WaitCursor:
							{
								GetCursor = System.Windows.Forms.Cursors.WaitCursor;
								break;
							}
						// Reached for _Busy, _Grab, _GrabRelease and _Normal when their slots are
						// empty.
						default:
							{
								GetCursor = System.Windows.Forms.Cursors.Default;
								break;
							}
					}
					if (GetCursor is null)
						return System.Windows.Forms.Cursors.Default;
				}
				return GetCursor;
			}
		}
		/// <summary>
		/// Rebuilds the random busy pool; any other value is ignored. The old pool is emptied and
		/// replaced under the lock, then the seven animations are loaded one by one, each SetCursor
		/// taking the lock again. Any that fail to load are left out, so the pool may end up with
		/// fewer than seven entries or none.
		/// </summary>
		public static void InitCursor_X(Cursors whichCursor)
		{
			if (whichCursor == Cursors._X_Random_Busy)
			{
				lock (mutex_Cursors)
				{
					UnsetCursor_X(theCursors_X_Random_Busy);
					theCursors_X_Random_Busy = new ArrayList();
				}
				SetCursor(whichCursor, true, "Cursors.BlindMouse.ani", true);
				SetCursor(whichCursor, true, "Cursors.counter.ani", true);
				SetCursor(whichCursor, true, "Cursors.Cow_chewing.ani", true);
				SetCursor(whichCursor, true, "Cursors.EarlyBird.ani", true);
				SetCursor(whichCursor, true, "Cursors.FlyingPig.ani", true);
				SetCursor(whichCursor, true, "Cursors.HamsterWheel.ani", true);
				SetCursor(whichCursor, true, "Cursors.HorseRider.ani", true);
			}
		}
		/// <summary>
		/// Loads a named resource into a slot, or appends it to the pool for _X_Random_Busy. When
		/// nothing loads, the slot or pool keeps its old content. A blank name loads nothing. So
		/// does a name that is not forced as colour and ends in neither .ani nor .cur.
		/// </summary>
		public static void SetCursor(Cursors whichCursor, bool forceAsColor, string cursorName, bool caseSensitive)
		{
			// cur is an anonymous icon that can be indicated by any appropriate extension
			// ani is an animated image that MUST be indicated by the ani-extension
			// or has anonymous content of type 'RIFF' a RIFF file with fourCC type 'ACON'
			lock (mutex_Cursors)
			{

				Cursor? theSetCursor = null;
				string xCursorName = cursorName.Trim();

				if (xCursorName.Length > 0)
					if (forceAsColor || xCursorName.ToLower().EndsWith(".ani"))
					{
						// Frame 1 resolves, through the +1 each helper adds, to the code that
						// called SetCursor, so the first lookup uses that caller's assembly and
						// namespace. Frame 0 resolves to SetCursor itself, so the retry uses this
						// class's assembly with the Cursors. prefix added when missing.
						theSetCursor = FromResource(1, xCursorName, caseSensitive);
						if (theSetCursor is null)
							if (!xCursorName.StartsWith("Cursors."))
								theSetCursor = FromResource(0, "Cursors." + xCursorName, caseSensitive);
							else
								theSetCursor = FromResource(0, xCursorName, caseSensitive);
					}
					else if (xCursorName.ToLower().EndsWith(".cur"))
					{
						// GetResourceCursor tries the stream constructor first and falls back to
						// the temporary-file path. Example: "arrow_l.cur" not found beside the
						// caller becomes "Cursors.arrow_l.cur" and is looked up in this assembly.
						theSetCursor = iGetResource.GetResourceCursor(1, xCursorName, caseSensitive);
						if (theSetCursor is null)
						{
							if (!xCursorName.StartsWith("Cursors."))
								xCursorName = "Cursors." + xCursorName;
							// These two names skip the stream constructor and always take the byte
							// and temporary-file path with a case-sensitive lookup, whatever
							// caseSensitive says.
							if (xCursorName.EndsWith("arrow_l_blue.cur") || xCursorName.EndsWith("arrow_l_red_outline.cur"))
								theSetCursor = FromResource(0, xCursorName, true);
							else
								theSetCursor = iGetResource.GetResourceCursor(0, xCursorName, caseSensitive);
						}
					}
				if (theSetCursor is not null)
					if (whichCursor == Cursors._X_Random_Busy)
						theCursors_X_Random_Busy.Add(theSetCursor);
					else
						theCursors[(int)whichCursor] = theSetCursor;
				return;
			}
		}
		/// <summary>
		/// FromFile is asked for null on failure, so a missing or unloadable file leaves the slot
		/// or pool unchanged.
		/// </summary>
		public static void SetCursor(Cursors whichCursor, string fileName)
		{
			lock (mutex_Cursors)
			{
				Cursor? theSetCursor = FromFile(fileName, true);
				if (theSetCursor is not null)
					if (whichCursor == Cursors._X_Random_Busy)
						theCursors_X_Random_Busy.Add(theSetCursor);
					else
						theCursors[(int)whichCursor] = theSetCursor;
				return;
			}
		}
        /// <summary>
        /// Stores the cursor as given. A null written to a slot empties it, and GetCursor then
        /// returns the built-in again.
        /// </summary>
        public static void SetCursor(Cursors whichCursor, Cursor theCursor)
        {
            lock (mutex_Cursors)
            {
                if (whichCursor == Cursors._X_Random_Busy)
                    theCursors_X_Random_Busy.Add(theCursor);
                else
                    theCursors[(int)whichCursor] = theCursor;
                return;
            }
        }
        /// <summary>
        /// After the pool is dropped, random picks return Cursors.Default until InitCursor_X or
        /// SetCursor refills it.
        /// </summary>
        public static void UnsetCursor(Cursors whichCursor)
        {
			lock (mutex_Cursors)
			{
				if (whichCursor == Cursors._X_Random_Busy)
				{
					UnsetCursor_X(theCursors_X_Random_Busy);
					theCursors_X_Random_Busy = new ArrayList();
				}
				else
					theCursors[(int)whichCursor] = null;
			}
		}

		// https://stackoverflow.com/questions/326435/unable-to-load-cursor-ani-file-in-c
		// only the Windows call will do .ani properly
		public static Cursor FromFile(string fileName, bool allowNull)
		{
			// A blank or missing path skips the native call. A zero handle or an exception from
			// the call ends in the allowNull choice between null and Cursors.Default.
			if (iGetResource.FileExists(fileName))
			{
				try
				{
					IntPtr cursorHandle = LoadCursorFromFile(fileName);  // LoadCursorFromFileW
					if (!IntPtr.Zero.Equals(cursorHandle))
						return new Cursor(cursorHandle);
				}
				catch (Exception)
				{
				}
			}
			if (allowNull)
				return null;
			else
				return System.Windows.Forms.Cursors.Default;
		}
		/// <summary>
		/// Returns the cursor without storing it, searching in the same order as SetCursor: the
		/// caller's namespace first, then this assembly with the Cursors. prefix. Names ending in
		/// neither .ani nor .cur are still tried through the stream path here. With allowNull
		/// false, a failed load gives Cursors.Default.
		/// </summary>
		public static Cursor? FromResource(bool forceAsColor, string cursorName, bool caseSensitive, bool allowNull)
		{
			string xCursorName = cursorName.Trim();
			Cursor? theSetCursor = null;
			if (forceAsColor || xCursorName.ToLower().EndsWith(".ani"))
				theSetCursor = FromResource(1, xCursorName, caseSensitive);
			else
				theSetCursor = iGetResource.GetResourceCursor(1, xCursorName, caseSensitive);
			if (theSetCursor is null)
			{
				if (!xCursorName.StartsWith("Cursors."))
					xCursorName = "Cursors." + xCursorName;
				if (forceAsColor || xCursorName.ToLower().EndsWith(".ani") || xCursorName.EndsWith("arrow_l_blue.cur") || xCursorName.EndsWith("arrow_l_red_outline.cur"))
					theSetCursor = FromResource(0, xCursorName, caseSensitive);
				else
					theSetCursor = iGetResource.GetResourceCursor(0, xCursorName, caseSensitive);
			}
			if (allowNull || theSetCursor is not null)
				return theSetCursor;
			else
				return System.Windows.Forms.Cursors.Default;
		}
		/// <summary>
		/// The +1 passed down keeps the frame count anchored at the public caller once
		/// GetResourceBytes and GetResourceStream sit on the stack. An empty byte array means no
		/// resource was found and becomes null.
		/// </summary>
		private static Cursor? FromResource(int traceFrame, string cursorName, bool caseSensitive)
		{
			byte[] cursorBytes = iGetResource.GetResourceBytes(traceFrame + 1, cursorName, caseSensitive);
			if (cursorBytes.Length > 0)
				return FromResource_ByteArray(cursorBytes);
			else
				return null;
		}
		/// <summary>
		/// LoadCursorFromFileW needs a path, so the bytes go to a new temporary file that is loaded
		/// and then deleted. The cursor is built from the handle returned before the delete. An
		/// empty buffer gives null without touching the disk.
		/// </summary>
		internal static Cursor? FromResource_ByteArray(byte[] buffer)
		{
			if (buffer.Length > 0)
			{
				string tempFileName = Path.GetTempFileName();
				FileInfo tempFile = new FileInfo(tempFileName);
				FileStream fs = tempFile.OpenWrite();
				fs.Write(buffer, 0, buffer.Length);
				// The stream must be closed before the load so that every byte has been written to
				// the file.
				fs.Close();
				Cursor? fromFile = FromFile(tempFileName, true);
				tempFile.Delete();
				return fromFile;
			}
			else
				return null;
		}
		/// <summary>
		/// Collects .ani and .cur resource names, matched without regard to case, and sorts them
		/// with the default string comparer. Frame 0 resolves to this method's own type and so to
		/// this assembly; frame 1 resolves to the caller's assembly.
		/// </summary>
		public static ArrayList ResourcesManifest(bool forCallingAssembly)
		{
			ArrayList ResourcesManifest = new ArrayList();
			Assembly assemblyStack;
			Type parentType;
			if (!forCallingAssembly)
				iGetResource.GetResourceAssembly(0, out assemblyStack, out parentType);
			else
				iGetResource.GetResourceAssembly(1, out assemblyStack, out parentType);
			foreach (string currentResource in assemblyStack.GetManifestResourceNames())
				if ((currentResource.ToLower().EndsWith(".ani") || currentResource.ToLower().EndsWith(".cur")))
					ResourcesManifest.Add(currentResource);
			ResourcesManifest.Sort();
			return ResourcesManifest;
		}
		/// <summary>
		/// Next(n) returns an index from 0 to n-1, so every entry can be picked. An empty pool
		/// yields Cursors.Default.
		/// </summary>
		private static Cursor? GetCursor_X_Random(ArrayList theCursors_X)
		{
			if (theCursors_X.Count > 0 )
			{
                return (Cursor)theCursors_X[_X_Random.Next(theCursors_X.Count)];
                }

            else
                return System.Windows.Forms.Cursors.Default;
		}
		/// <summary>
		/// Nulls each entry from the end, then clears, leaving the same list empty.
		/// </summary>
		private static void UnsetCursor_X(ArrayList theCursors_X)
		{
			for (int a = theCursors_X.Count - 1; a >= 0; a--)
				theCursors_X[a] = null;
			theCursors_X.Clear();
		}
	}
	internal class iGetResource
	{
		// ********************************************************************************************
		internal static bool FileExists(string parmFullPathFileName)
		{
			// An empty or whitespace path returns false without calling File.Exists, and any
			// exception from the check also counts as not existing.
			bool FileExists = false;
			string xPathName = parmFullPathFileName.Trim();
			if (xPathName.Length > 0)
			{
				try
				{
					if (File.Exists(xPathName))
						FileExists = true;
				}
				catch (Exception)
				{
					FileExists = false;
				}
			}
			return FileExists;
		}
		/// <summary>
		/// Reads the whole resource into one array sized from the stream length, then closes the
		/// stream. A missing resource yields an empty array, which callers treat as not found.
		/// </summary>
		internal static byte[] GetResourceBytes(int traceFrame, string fileName, bool caseSensitive)
		{
			Stream stream = GetResourceStream(traceFrame + 1, fileName, caseSensitive);
			if (stream is not null)
			{
				// checked throws OverflowException for streams longer than int.MaxValue.
				byte[] buffer = new byte[checked((int)stream.Length)];
				stream.Read(buffer, 0, buffer.Length);
				stream.Flush();
				stream.Close();
				return buffer;
			}
			else
				return new byte[0];
		}
		/// <summary>
		/// If the WinForms Cursor(Stream) constructor throws, the stream is rewound and its bytes
		/// go through the temporary-file path instead. The stream is closed either way. Null means
		/// the resource was not found or neither way loaded it.
		/// </summary>
		internal static Cursor? GetResourceCursor(int traceFrame, string fileName, bool caseSensitive)
		{
			Cursor? GetResourceCursor = null;
			Stream theResourceStream = GetResourceStream(traceFrame + 1, fileName, caseSensitive);
			if (theResourceStream is not null)
			{
				try
				{
					try
					{
						GetResourceCursor = new Cursor(theResourceStream);
					}
					catch (Exception)
					{
						GetResourceCursor = null;
						// The failed constructor may have moved the position, so reading restarts
						// from the beginning.
						theResourceStream.Position = 0;
						byte[] buffer = new byte[checked((int)theResourceStream.Length)];
						theResourceStream.Read(buffer, 0, buffer.Length);
						GetResourceCursor = TelraTra.FromResource_ByteArray(buffer);
					}
				}
				finally
				{
					theResourceStream.Close();
				}
			}
			return GetResourceCursor;
		}
		/// <summary>
		/// GetFrame(traceFrame + 1) skips this method itself, so 0 gives the direct caller's
		/// declaring type and assembly.
		/// </summary>
		internal static void GetResourceAssembly(int traceFrame, out Assembly parentAssembly, out Type parentType)
		{
			System.Diagnostics.StackTrace traceStack = new System.Diagnostics.StackTrace();
			StackFrame frame = traceStack.GetFrame(traceFrame + 1);
			MethodBase methodStack = frame.GetMethod();
			parentType = methodStack.DeclaringType;
			parentAssembly = parentType.Assembly;
		}
		/// <summary>
		/// The declaring type of the frame traceFrame + 1 up supplies both the assembly and the
		/// namespace. A case-sensitive lookup needs that exact namespace prefix; the other kind
		/// matches by suffix in any namespace.
		/// </summary>
		private static Stream? GetResourceStream(int traceFrame, string fileName, bool caseSensitive)
		{
			System.Diagnostics.StackTrace traceStack = new System.Diagnostics.StackTrace();
			StackFrame frame = traceStack.GetFrame(traceFrame + 1);
			MethodBase methodStack = frame.GetMethod();
			Type parentType = methodStack.DeclaringType;
			Assembly assemblyStack = parentType.Assembly;
			if (caseSensitive)
				return GetResourceStream(assemblyStack, parentType.Namespace, fileName);
			else
				return GetResourceStream_AnyCase(assemblyStack, fileName);
		}
		private static Stream? GetResourceStream(Assembly assembly, string namespaceName, string fileName)
		{
			Stream? GetResourceStream = null;
			try
			{
				// A case-sensitive lookup needs the exact manifest name "<namespace>.<fileName>".
				// For example, namespace WelveVo.TelraTra plus "Cursors.arrow_l.cur" gives
				// "WelveVo.TelraTra.Cursors.arrow_l.cur".
				GetResourceStream = assembly.GetManifestResourceStream(namespaceName + "." + fileName);
			}
			catch (Exception)
			{
				GetResourceStream!.Flush();
				GetResourceStream.Close();
				return null;
			}
			return GetResourceStream;
		}
		/// <summary>
		/// Compares lower-cased names by suffix and opens the first match in manifest order, or
		/// returns null when none matches. A short name such as "counter.ani" matches any resource
		/// ending that way, in whatever namespace.
		/// </summary>
		private static Stream? GetResourceStream_AnyCase(Assembly assembly, string theResourceName)
		{
			string xResourceName = theResourceName.ToLower();
			Stream? GetResourceStream_AnyCase = null;
			foreach (string resourceName in assembly.GetManifestResourceNames())
				if (resourceName.ToLower().EndsWith(xResourceName))
				{
					try
					{
						GetResourceStream_AnyCase = assembly.GetManifestResourceStream(resourceName);
					}
					catch (Exception)
					{
                        GetResourceStream_AnyCase!.Flush();
                        GetResourceStream_AnyCase.Close();
                        return null;
					}
					// Stops at the first match, so later resources with the same suffix are never
					// opened.
					break;
				}

			return GetResourceStream_AnyCase;
		}
	}
}
