/*
 * A Windows Forms demo window with ten buttons, each of which sets the form's own cursor through
 * the TelraTra library. Some buttons load a cursor directly: from an embedded resource (in the
 * library or in this program) or from a file beside the program. Others read a named slot in
 * TelraTra.Cursors. Form1_Load fills those slots before the user can click anything, and the slot
 * buttons depend on that. The manifest button shows the resource names the library reports for
 * each assembly.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using WelveVo.TelraTra;
namespace Demo_TelraTra
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Each button's Click handler assigns a different cursor to the form; layout and wiring
		/// are set in InitializeComponent.
		/// </summary>
		private System.Windows.Forms.Button btnHamsterWheel;
		private System.Windows.Forms.Button btnBarber;
		private System.Windows.Forms.Button btnDinosaur;
		private System.Windows.Forms.Button btnBusy;
		private System.Windows.Forms.Button btnWaitCursor;
		private System.Windows.Forms.Button btnWindows_Default;
		private System.Windows.Forms.Button btnWindows_WaitCursor;
		private System.Windows.Forms.Button btnPorkyPig;
		private System.Windows.Forms.Button btnManifest;
		private System.Windows.Forms.Button btnRandom;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only on an explicit Dispose call, so the designer container is
			// released then and not during finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnHamsterWheel = new System.Windows.Forms.Button();
            this.btnBarber = new System.Windows.Forms.Button();
            this.btnDinosaur = new System.Windows.Forms.Button();
            this.btnWindows_Default = new System.Windows.Forms.Button();
            this.btnBusy = new System.Windows.Forms.Button();
            this.btnWaitCursor = new System.Windows.Forms.Button();
            this.btnWindows_WaitCursor = new System.Windows.Forms.Button();
            this.btnPorkyPig = new System.Windows.Forms.Button();
            this.btnManifest = new System.Windows.Forms.Button();
            this.btnRandom = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnHamsterWheel
            // 
            this.btnHamsterWheel.Name = "btnHamsterWheel";
            this.btnHamsterWheel.Size = new System.Drawing.Size(200, 23);
            this.btnHamsterWheel.TabIndex = 0;
            this.btnHamsterWheel.Text = "HamsterWheel.ani  (from .DLL)";
            this.btnHamsterWheel.Click += new System.EventHandler(this.btnHamsterWheel_Click);
            // 
            // btnBarber
            // 
            this.btnBarber.Location = new System.Drawing.Point(0, 32);
            this.btnBarber.Name = "btnBarber";
            this.btnBarber.Size = new System.Drawing.Size(200, 23);
            this.btnBarber.TabIndex = 1;
            this.btnBarber.Text = "Barber.ani (from .EXE)";
            this.btnBarber.Click += new System.EventHandler(this.btnBarber_Click);
            // 
            // btnDinosaur
            // 
            this.btnDinosaur.Location = new System.Drawing.Point(0, 64);
            this.btnDinosaur.Name = "btnDinosaur";
            this.btnDinosaur.Size = new System.Drawing.Size(200, 23);
            this.btnDinosaur.TabIndex = 2;
            this.btnDinosaur.Text = "Dinosaur.ani (from File)";
            this.btnDinosaur.Click += new System.EventHandler(this.btnDinosaur_Click);
            // 
            // btnWindows_Default
            // 
            this.btnWindows_Default.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))) ;
            this.btnWindows_Default.Location = new System.Drawing.Point(0, 272);
            this.btnWindows_Default.Name = "btnWindows_Default";
            this.btnWindows_Default.Size = new System.Drawing.Size(200, 23);
            this.btnWindows_Default.TabIndex = 3;
            this.btnWindows_Default.Text = "Windows Default";
            this.btnWindows_Default.Click += new System.EventHandler(this.btnWindows_Default_Click);
            // 
            // btnBusy
            // 
            this.btnBusy.Location = new System.Drawing.Point(0, 136);
            this.btnBusy.Name = "btnBusy";
            this.btnBusy.Size = new System.Drawing.Size(200, 23);
            this.btnBusy.TabIndex = 4;
            this.btnBusy.Text = ".Cursors._Busy (from .DLL)";
            this.btnBusy.Click += new System.EventHandler(this.btnBusy_Click);
            // 
            // btnWaitCursor
            // 
            this.btnWaitCursor.Location = new System.Drawing.Point(0, 168);
            this.btnWaitCursor.Name = "btnWaitCursor";
            this.btnWaitCursor.Size = new System.Drawing.Size(200, 23);
            this.btnWaitCursor.TabIndex = 5;
            this.btnWaitCursor.Text = ".Cursors.WaitCursor (from .DLL)";
            this.btnWaitCursor.Click += new System.EventHandler(this.btnWaitCursor_Click);
            // 
            // btnWindows_WaitCursor
            // 
            this.btnWindows_WaitCursor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))) ;
            this.btnWindows_WaitCursor.Location = new System.Drawing.Point(0, 240);
            this.btnWindows_WaitCursor.Name = "btnWindows_WaitCursor";
            this.btnWindows_WaitCursor.Size = new System.Drawing.Size(200, 23);
            this.btnWindows_WaitCursor.TabIndex = 6;
            this.btnWindows_WaitCursor.Text = "Windows WaitCursor";
            this.btnWindows_WaitCursor.Click += new System.EventHandler(this.btnWindows_WaitCursor_Click);
            // 
            // btnPorkyPig
            // 
            this.btnPorkyPig.Location = new System.Drawing.Point(0, 96);
            this.btnPorkyPig.Name = "btnPorkyPig";
            this.btnPorkyPig.Size = new System.Drawing.Size(200, 23);
            this.btnPorkyPig.TabIndex = 7;
            this.btnPorkyPig.Text = "PorkyPig.cur (from .DLL)";
            this.btnPorkyPig.Click += new System.EventHandler(this.btnPorkyPig_Click);
            // 
            // btnManifest
            // 
            this.btnManifest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))) ;
            this.btnManifest.Location = new System.Drawing.Point(216, 240);
            this.btnManifest.Name = "btnManifest";
            this.btnManifest.Size = new System.Drawing.Size(75, 56);
            this.btnManifest.TabIndex = 8;
            this.btnManifest.Text = "Show Resources Manifest";
            this.btnManifest.Click += new System.EventHandler(this.btnManifest_Click);
            // 
            // btnRandom
            // 
            this.btnRandom.Location = new System.Drawing.Point(0, 200);
            this.btnRandom.Name = "btnRandom";
            this.btnRandom.Size = new System.Drawing.Size(288, 23);
            this.btnRandom.TabIndex = 9;
            this.btnRandom.Text = "A random cursor (via .Cursors._X_Random_Busy)";
            this.btnRandom.Click += new System.EventHandler(this.btnRandom_Click);
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 298);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.btnRandom,
                                                                          this.btnManifest,
                                                                          this.btnPorkyPig,
                                                                          this.btnWindows_WaitCursor,
                                                                          this.btnWaitCursor,
                                                                          this.btnBusy,
                                                                          this.btnWindows_Default,
                                                                          this.btnDinosaur,
                                                                          this.btnBarber,
                                                                          this.btnHamsterWheel});
            this.Name = "Form1";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Run blocks on the message loop until the form closes; STAThread is needed for
			// Windows Forms.
			Application.Run(new Form1());
		}

		/// <summary>
		/// Load fires before the form is shown, so every slot registration below happens before any
		/// button click.
		/// </summary>
		private void Form1_Load(object sender, EventArgs e)
		{
			// InitCursor_X fills the _X_Random_Busy pool with the library's seven animations before
			// the SetCursor calls below add to it; the button handler then draws one at random.
			TelraTra.InitCursor_X(TelraTra.Cursors._X_Random_Busy);
			// Both .ani images join the _X_Random_Busy pool, so the random button can show them too.
			TelraTra.SetCursor(TelraTra.Cursors._X_Random_Busy, true, "Demo_Cursors.barber.ani", true);
			// No button loads drum.ani directly, so the random button is the only way it appears.
			TelraTra.SetCursor(TelraTra.Cursors._X_Random_Busy, true, "Demo_Cursors.drum.ani", true);
			// The build copies dinosaur.ani beside the program, which runs in that folder.
			TelraTra.SetCursor(TelraTra.Cursors._X_Random_Busy, @".\dinosaur.ani");

			//the following, actually come included in the demo DLL, but it's just as easy to load
			//up to use
			TelraTra.SetCursor(TelraTra.Cursors._Busy, true, "Cursors.BlindMouse.ani", true);
			// WaitCursor is registered again in btnWaitCursor_Click, because
			// btnWindows_WaitCursor_Click can unset this slot later.
			TelraTra.SetCursor(TelraTra.Cursors.WaitCursor, true, "Cursors.Cow_chewing.ani", true);
		}

		private void btnHamsterWheel_Click(object sender, EventArgs e)
		{
			// this one's in a relative manifest location
			this.Cursor = TelraTra.FromResource(true, "Cursors.HamsterWheel.ani", true, false);
		}

		private void btnBarber_Click(object sender, EventArgs e)
		{
			// look in the .EXE
			this.Cursor = TelraTra.FromResource(true, "Demo_Cursors.barber.ani", true, false);
		}

		private void btnDinosaur_Click(object sender, EventArgs e)
		{
			// from a file, not a stream image
			this.Cursor = TelraTra.FromFile(@".\dinosaur.ani", false);
		}

		private void btnPorkyPig_Click(object sender, EventArgs e)
		{
			// this one, we don't know what format it is.... it's a .CUR file - we don't know
			// it's format 1 or 2, yet a 'Cursor' object instance is returned nonetheless
			this.Cursor = TelraTra.FromResource(true, "Cursors.PorkyPig.cur", true, false);
		}

		private void btnBusy_Click(object sender, EventArgs e)
		{
			// Shows whatever Form1_Load put in the _Busy slot (BlindMouse.ani).
			this.Cursor = TelraTra.GetCursor(TelraTra.Cursors._Busy);
		}

		private void btnWaitCursor_Click(object sender, EventArgs e)
		{
			// Registering again restores the slot if btnWindows_WaitCursor_Click has cleared it,
			// and this must happen before the GetCursor call.
			TelraTra.SetCursor(TelraTra.Cursors.WaitCursor, true, "Cursors.Cow_chewing.ani", true);
			this.Cursor = TelraTra.GetCursor(TelraTra.Cursors.WaitCursor);
		}

		private void btnRandom_Click(object sender, EventArgs e)
		{
			// Each click reads the pool built in Form1_Load, so repeated clicks can give different
			// cursors.
			this.Cursor = TelraTra.GetCursor(TelraTra.Cursors._X_Random_Busy);
		}

		private void btnWindows_WaitCursor_Click(object sender, EventArgs e)
		{
			// The slot stays unset until btnWaitCursor_Click registers it again.
			TelraTra.UnsetCursor(TelraTra.Cursors.WaitCursor);
			this.Cursor = TelraTra.GetCursor(TelraTra.Cursors.WaitCursor);
		}

		private void btnWindows_Default_Click(object sender, EventArgs e)
		{
			// This form never sets the Default slot.
			this.Cursor = TelraTra.GetCursor(TelraTra.Cursors.Default);
		}

		private void btnManifest_Click(object sender, EventArgs e)
		{
			// The two ResourcesManifest calls differ only in their flag; a heading line before
			// each labels the block.
			ArrayList list = new ArrayList();
			list.Add("** Cursor Resources in 'Demo_THDCursorFactory'");
			list.AddRange(TelraTra.ResourcesManifest(true));
			list.Add("");
			list.Add("** Cursor Resources in 'THDCursorFactory.TelraTra'");
			list.AddRange(TelraTra.ResourcesManifest(false));
			// Every entry, including the empty one, gets a CRLF, so the message box shows one name
			// per line with a blank line between the blocks.
			const string delimiter = "\r\n";
			string manifestText = "";
			foreach(string entry in list)
				manifestText += entry + delimiter;
			MessageBox.Show(manifestText);
		}
	}
}
