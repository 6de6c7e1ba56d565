using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using virtualsdt270.XML;
using Persistency.Model;

namespace virtualsdt270
{
	/// <summary>
	/// main window showing the virtual device with its LCD and buttons
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private string version = "'$Rev:$";
		
		#region class attributes
		private string m_title="";
		private string m_address="";
		private Persistency.Model.Target m_target;
		private PreferencesForm pf;
		#endregion class attributes
		
		#region drawing definitions

		/// <summary>
		/// delegate events and variable declaration
		/// </summary>
		public HandleVirtualConnection m_virtualGARRALIA270Connect;	
		public HandleVirtualDisconnection m_virtualGARRALIA270Disconnect;

		
		private ToolStripStatusLabel status = new ToolStripStatusLabel("Ready");

		private HandleLcdDataDelegate m_dataDelegate;
		private HandleLcdCmdDelegate m_cmdDelegate;
		private StatusDelegate m_statusDelegate;
		private ShowButtonActionDelegate m_buttonActionDelegate;
		private UpdateLcdDelegate m_updateLcd;
		private int lcdwidth=256;
		private int startx;
		private int starty;
		private int lcdheight;
		private int pixelheight;
		private int pixelwidth;
		private System.Windows.Forms.Timer m_StatusBarTimer;
		/// <summary>
		/// Write position in the LCD buffer, set by the column and page commands and advanced by
		/// each data byte.
		/// </summary>
		private int uc1606p;
		private GARRALIA270Communication m_garralia270com;
		private Bitmap m_Lcd;
		private SolidBrush b_black;
		private SolidBrush b_green;
		private Color Green = Color.YellowGreen;
		private Color Black = Color.Black;
		private Pen pen;
		/// <summary>
		/// Set while the display is frozen. UpdateLcd then leaves the bitmap untouched.
		/// </summary>
		private bool m_holdLcd=false;
		#endregion drawing definitions
		#region Windows Form Designer generated code
		private System.Windows.Forms.PictureBox PictureBox_Enter;
		private System.Windows.Forms.PictureBox PictureBox_Down;
		private System.Windows.Forms.PictureBox PictureBox_Left;
		private System.Windows.Forms.PictureBox PictureBox_Right;
		private System.Windows.Forms.PictureBox PictureBox_Up;
		private System.Windows.Forms.PictureBox PictureBox_Backlight;
		private System.Windows.Forms.PictureBox PictureBox_Power;
		private System.Windows.Forms.PictureBox PictureBox_MemSave;
		private System.Windows.Forms.PictureBox PictureBox_MemPlus;
		private System.Windows.Forms.PictureBox PictureBox_Fct1;
		private System.Windows.Forms.PictureBox PictureBox_Fct2;
		private System.Windows.Forms.PictureBox PictureBox_Fct3;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem MenuStrip;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.StatusStrip StatusStrip;
		private System.Windows.Forms.ToolStripMenuItem deviceToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem takeScreenshotToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem freezeScreenCTRLFToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
		private System.ComponentModel.IContainer components;
		#endregion Windows Form Designer generated code

		/// <summary>
		/// primary application, hopefully not to dispose
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
			
			m_virtualGARRALIA270Connect = new HandleVirtualConnection(LocalDelegateConnect);
			m_virtualGARRALIA270Disconnect = new HandleVirtualDisconnection(LocalDelegateDisconnect);			
			m_dataDelegate = new HandleLcdDataDelegate(HandleLcdData);
			m_cmdDelegate = new HandleLcdCmdDelegate(HandleLcdCmd);
			m_statusDelegate = new StatusDelegate(HandleStatus);
			m_buttonActionDelegate = new ShowButtonActionDelegate(ShowButtonAction);
			m_updateLcd = new UpdateLcdDelegate(UpdateLcdWrap);
			pf = new PreferencesForm();
			
			// initLcdArea must run before anything can call UpdateLcd or paint the form, because
			// both use the bitmap it creates.
			initLcdArea();
			StatusStrip.Items.Add(status);
			status.Text="Ready to connect.";
			// A communication object exists from the start, so menu, exit and closing handlers
			// calling DisconnectGARRALIA270 always have one, even before any connect. Connecting later
			// replaces it.
			m_garralia270com = new GARRALIA270Communication("192.168.200.1", m_statusDelegate, m_buttonActionDelegate, m_cmdDelegate, m_dataDelegate, m_updateLcd);
		}

		/// <summary>
		/// starts the ShowConnectForm
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void MainForm_Shown(object sender, EventArgs e) 
		{
			// The connect dialog opens only once the main window is visible. A window of the
			// multi-connection form is already connected to its target.
			if(m_target == null)
				ShowConnectForm(this,null);
		}

		/// <summary>
		/// dummy 
		/// </summary>
		/// <param name="m">handle to main green LCD window</param>
		public void LocalDelegateDisconnect(MainForm m) 
		{
			
		}		

		/// <summary>
		/// dummy
		/// </summary>
		/// <param name="m">handle to main green LCD window</param>
		public void LocalDelegateConnect(MainForm m) 
		{
			
		}

		/// <summary>
		/// sets up the LCD area with the colors/defines
		/// initializes GDI
		/// </summary>
		public void initLcdArea() 
		{			
			// The bitmap and drawing objects of an earlier call are released before they are
			// replaced.
			if(m_Lcd != null) 
			{
				m_Lcd.Dispose();
				pen.Dispose();
				b_green.Dispose();
				b_black.Dispose();
			}
			b_green = new SolidBrush(Green);
			b_black = new SolidBrush(Black);
			pen = new Pen(b_black);
			// The LCD is 2:1, so a width of 256 gives a height of 128. Each of the 128x64 dots
			// then gets 2x2 screen pixels.
			lcdheight=lcdwidth/2;

			// Double buffering avoids flicker, because every LCD update invalidates the whole
			// form.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			pixelheight = lcdheight/64;
			pixelwidth = lcdwidth/128;
						
			startx = 1;
			starty = 1;

			// draw the bitmap/image
			m_Lcd = new Bitmap(lcdwidth+2, lcdheight+2, System.Drawing.Imaging.PixelFormat.Format24bppRgb);		
			Graphics gx = Graphics.FromImage(m_Lcd);
			gx.Clear(SystemColors.Control);
			// drawing the background green
			Rectangle greenbg = new Rectangle(startx,starty,lcdwidth, lcdheight);
			// DrawRectangle covers width+1 by height+1 pixels, so a 257x129 frame at (0,0) fills
			// exactly the 258x130 bitmap edge.
			Rectangle blackframe = new Rectangle(startx-1,starty-1,lcdwidth+1, lcdheight+1);
			SolidBrush bg = new SolidBrush(Green);
			Pen framepen = new Pen(new SolidBrush(Black));
			gx.DrawRectangle(framepen, blackframe);
			gx.FillRectangle(bg, greenbg);	
			gx.Dispose();
			bg.Dispose();
			framepen.Dispose();
		}

		/// <summary>
		/// update label top left
		/// </summary>
		/// <param name="msg"></param>
		public void HandleStatus(string msg) 
		{
			// InvokeRequired required compares the thread ID of the
			// calling thread to the thread ID of the creating thread.
			// If these threads are different, it returns true.
			if (this.InvokeRequired) 
			{
				// BeginInvoke queues the call on the UI thread and returns at once, so the caller
				// does not wait for the form.
				BeginInvoke(new StatusDelegate(HandleStatus), new object[]{msg});
				return;
			}
						
			status.Text=msg;
			
			// Any status message received while the connection is down triggers a full disconnect.
			// That overwrites the message just shown with "GARRALIA270 disconnected."
			if(m_garralia270com.p_Connected==false) 
			{
				DisconnectGARRALIA270();
			}
		}

		/// <summary>
		/// wrap for UpdateLCD()
		/// </summary>
		private void UpdateLcdWrap() 
		{
			// this is running on the receive thread
			// InvokeRequired required compares the thread ID of the
			// calling thread to the thread ID of the creating thread.
			// If these threads are different, it returns true.
			if (this.InvokeRequired) 
			{
				// UpdateLcd touches the bitmap and the form, so it must run on the UI thread.
				BeginInvoke(new UpdateLcdDelegate(UpdateLcdWrap), new object[]{});
				return;
			}
			UpdateLcd();
		}


		/// <summary>
		/// replot the LCD framebuffer, line by line,
		/// in VirtualGARRALIA270 .net windows desktop mode
		/// only bytes that changed since the last update are redrawn
		/// CAVE: need to run on the same thread as the MainForm!
		/// </summary>
		private void UpdateLcd() 
		{
			Graphics gx = Graphics.FromImage(m_Lcd);
			// draw new/differences, if screen not freezed
			
			if(m_holdLcd==false) 
			{
				byte dataout;
				// 1024 bytes are 128 columns times 8 pages of 8 rows, which gives the 128x64 dot
				// display.
				for (int line=0; line<1024; line++)  
				{
					// Only bytes that differ from the copy of the last drawn frame are replotted.
					// The copy is updated only after drawing, so while the screen is frozen the
					// differences pile up and are all drawn on the first update after unfreezing.
					if (m_garralia270com.lcdmem[line] != m_garralia270com.oldlcdmem[line]) 
					{
						dataout=m_garralia270com.lcdmem[line];
						for (int b=0; b<8; b++)  
						{ 
							// Byte index line maps to column line & 0x7F (0..127) and page (line
							// >> 7) & 7; bit b is row page*8+b with bit 0 on top. For example,
							// index 130 is column 2, page 1, and its eight bits fill rows 8 to 15.
							DrawPixel((line & 0x7F), ((line & 0x1F80)>>7)*8+b, dataout & (1<<b),gx);
						}
						m_garralia270com.oldlcdmem[line]=dataout;
					}
				}
				this.Invalidate();
			}
			gx.Dispose();
		}
		
		/// <summary>
		/// paints the LCD bitmap onto the form
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void MainForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The offset places the LCD bitmap over the screen area of the background image. It
			// has to change together with the background image or the form layout.
			e.Graphics.DrawImage(m_Lcd,19,92);
		}

		/// <summary>
		/// handles the GDI for drawing pixels
		/// </summary>
		/// <param name="x">pixel x</param>
		/// <param name="y">pixel y</param>
		/// <param name="state">pixel on or off</param>
		/// <param name="g"></param>
		private void DrawPixel(int x,int y,int state,Graphics g) 
		{
			// pixelwidth and pixelheight are both 2, so dot (2, 9) lands at bitmap point (5, 19).
			// The 1x1 fill sets one pixel, and DrawRectangle on a 1x1 rectangle outlines 2x2
			// pixels, so each LCD dot becomes a 2x2 block.
			Rectangle r1 = new Rectangle( startx+x*pixelwidth , starty+y*pixelheight , 1, 1);
			
			// drawing the pixels
			// status=0 set the LCD to Green
			if(state == 0) 
			{
				g.FillRectangle(b_green, r1);
				pen.Color=Green;
			} 
			else 
			{
				g.FillRectangle(b_black, r1);
				pen.Color=Black;
			}
			g.DrawRectangle(pen, r1);
		}
				
		/// <summary>
		/// affected LCD framebuffer (uc1606p points to it)
		/// writes 8 bits into the LCD framebuffer
		/// </summary>
		/// <param name="data">the pixel encoded in a byte</param>
		private void WriteData_UC1606(byte data)
		{
			// reading back lcd mem
			m_garralia270com.lcdmem[uc1606p] = data;
			// increasing while wrapping at the end
			if (++uc1606p >= 1024) 
			{		
				uc1606p = 0;
			}
		}

		/// <summary>
		/// hand over data to the affected framebuffer
		/// </summary>
		/// <param name="data">data to be written</param>
		public void HandleLcdData(Int16 data) 
		{
			// depends on the command before that
			WriteData_UC1606((byte) (data & 0xFF));
		}

		/// <summary>
		/// LCD commands
		/// sets the LCD memory pointer from the column and page commands
		/// </summary>
		/// <param name="data">data to be handled</param>
		public void HandleLcdCmd(Int16 data) 
		{
			// uc1606p is your LCD memory pointer
			int uc1606p_local = uc1606p;
			// test the command key, per commad 
			switch(data & 0xF0) 
			{ 
				case 0x00:
				// low nibble, low
				uc1606p_local &= ~0x00F;
				// Bits 0..3 of the pointer are the low part of the column.
				uc1606p_local |= data & 0x0F; 
				break;
				case 0x10:
				// low nibble, high
				uc1606p_local &= ~0x070;
				// Bits 4..6 take the low three bits of the command, so the column reaches at most
				// 127.
				uc1606p_local |= (data & 0x07) << 4; 
				break;
				case 0xB0:
				// high nibble
				uc1606p_local &= ~0xF80;
				// Bits 7 and up are the page. For example, the commands 0xB2, 0x13 and 0x05 give
				// page 2 and column 0x35, so the pointer is 2*128 + 53 = 309.
				uc1606p_local |= (data & 0x0F) << 7;
				break;
				default:
				break;
			}
			// The pointer is assigned once, after the whole field update.
			uc1606p=uc1606p_local;  
		}
				
		#region virtual user interface (buttons)	
				
		/// <summary>
		/// updates if under mouse cursor
		/// </summary>
		/// <param name="state">mouse button state</param>
		private void ShowButtonAction(byte state) 
		{
			// InvokeRequired required compares the thread ID of the
			// calling thread to the thread ID of the creating thread.
			// If these threads are different, it returns true.
			if (this.InvokeRequired) 
			{
				// Button states arrive through the communication object and are applied on the UI
				// thread.
				BeginInvoke(new ShowButtonActionDelegate(ShowButtonAction), new object[]{state});
				return;
			}
			
			// button released
			if((state & 0x80) > 0) 
			{
				switch(state) 
				{
					case (int)GARRALIA270Communication.ButtonState.BTN_UP_UP:
						PictureBox_Up.Image = virtualsdt270.Properties.Resources.Button_Up_Up_100x46;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_ENTER_UP:
						PictureBox_Enter.Image = virtualsdt270.Properties.Resources.Button_Enter_Up_50x50;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_LEFT_UP:
						PictureBox_Left.Image = virtualsdt270.Properties.Resources.Button_Left_Up_46x100;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_RIGHT_UP:
						PictureBox_Right.Image = virtualsdt270.Properties.Resources.Button_Right_Up_46x100;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_DOWN_UP:
						PictureBox_Down.Image = virtualsdt270.Properties.Resources.Button_Down_Up_100x46;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_FCT2_UP:
						PictureBox_Fct2.Image = virtualsdt270.Properties.Resources.Button_Function_Up_50x50;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_FCT1_UP:
						PictureBox_Fct1.Image = virtualsdt270.Properties.Resources.Button_Function_Up_50x50;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_BACKLIGHT_UP:
						PictureBox_Backlight.Image = virtualsdt270.Properties.Resources.Button_Backlight_Up_50x50;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_FCT3_UP:
						PictureBox_Fct3.Image = virtualsdt270.Properties.Resources.Button_Function_Up_50x50;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_MEM_SAVE_UP:
						PictureBox_MemSave.Image = virtualsdt270.Properties.Resources.Button_MemStore_Up_50x50;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_MEM_PLUS_UP:
						PictureBox_MemPlus.Image = virtualsdt270.Properties.Resources.Button_MemPlus_Up_50x50;
						break;
				}
			} 
			else 
			{
				// button pressed
				switch(state) 
				{
					case (int)GARRALIA270Communication.ButtonState.BTN_UP_DOWN:
						PictureBox_Up.Image = virtualsdt270.Properties.Resources.Button_Up_Down_100x46;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_ENTER_DOWN:
						PictureBox_Enter.Image = virtualsdt270.Properties.Resources.Button_Enter_Down_50x50;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_LEFT_DOWN:
						PictureBox_Left.Image = virtualsdt270.Properties.Resources.Button_Left_Down_46x100;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_RIGHT_DOWN:
						PictureBox_Right.Image = virtualsdt270.Properties.Resources.Button_Right_Down_46x100;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_DOWN_DOWN:
						PictureBox_Down.Image = virtualsdt270.Properties.Resources.Button_Down_Down_100x46;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_FCT2_DOWN:
						PictureBox_Fct2.Image = virtualsdt270.Properties.Resources.Button_Function_Down_50x50;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_FCT1_DOWN:
						PictureBox_Fct1.Image = virtualsdt270.Properties.Resources.Button_Function_Down_50x50;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_BACKLIGHT_DOWN:
						PictureBox_Backlight.Image = virtualsdt270.Properties.Resources.Button_Backlight_Down_50x50;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_FCT3_DOWN:
						PictureBox_Fct3.Image = virtualsdt270.Properties.Resources.Button_Function_Down_50x50;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_MEM_SAVE_DOWN:
						PictureBox_MemSave.Image = virtualsdt270.Properties.Resources.Button_MemStore_Down_50x50;
						break;
					case (int)GARRALIA270Communication.ButtonState.BTN_MEM_PLUS_DOWN:
						PictureBox_MemPlus.Image = virtualsdt270.Properties.Resources.Button_MemPlus_Down_50x50;
						break;
				}
			}
		}
		
		/// <summary>
		/// button up upstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Up_Up(object sender, MouseEventArgs e) 
		{
			// Mouse up and mouse down each send their own message. Holding the mouse keeps the key
			// pressed until release.
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_UP_UP);
		}
		/// <summary>
		/// button up downstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Up_Down(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_UP_DOWN);
		}
		/// <summary>
		/// button left upstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Left_Up(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_LEFT_UP);
		}
		/// <summary>
		/// button right upstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Right_Up(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_RIGHT_UP);
		}
		/// <summary>
		/// button down upstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Down_Up(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_DOWN_UP);
		}
		
		/// <summary>
		/// button fct2 upstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Fct2_Up(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_FCT2_UP);
		}
		/// <summary>
		/// button fct1 upstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Fct1_Up(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_FCT1_UP);
		}
		/// <summary>
		/// button backlight upstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Backlight_Up(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_BACKLIGHT_UP);
		}
		/// <summary>
		/// button memsave upstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_MemSave_Up(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_MEM_SAVE_UP);
		}
		/// <summary>
		/// button memplus upstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_MemPlus_Up(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_MEM_PLUS_UP);
		}
		/// <summary>
		/// button fct3 upstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Fct3_Up(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_FCT3_UP);
		}
		
		/// <summary>
		/// button enter upstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Enter_Up(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_ENTER_UP);
		}

		/// <summary>
		/// button left downstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Left_Down(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_LEFT_DOWN);
		}
		/// <summary>
		/// button right downstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Right_Down(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_RIGHT_DOWN);
		}
		/// <summary>
		/// button down downstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Down_Down(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_DOWN_DOWN);
		}
		
		/// <summary>
		/// button fct1 downstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Fct1_Down(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_FCT1_DOWN);
		}
		/// <summary>
		/// button fct2 downstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Fct2_Down(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_FCT2_DOWN);
		}
		/// <summary>
		/// button fct3 downstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Fct3_Down(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_FCT3_DOWN);
		}
		
		/// <summary>
		/// button memplus downstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_MemPlus_Down(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_MEM_PLUS_DOWN);
		}
		/// <summary>
		/// button memsave downstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_MemSave_Down(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_MEM_SAVE_DOWN);
		}
		/// <summary>
		/// button background downstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Backlight_Down(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_BACKLIGHT_DOWN);
		}
		/// <summary>
		/// button enter downstroke event handler
		/// passes key state to the vGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void Btn_Enter_Down(object sender, MouseEventArgs e) 
		{
			m_garralia270com.SendButtonMessage((byte)GARRALIA270Communication.ButtonState.BTN_ENTER_DOWN);
		}

		private void PictureBox_Power_Click(object sender, EventArgs e) 
		{
		}	
		#endregion virtual user interface (buttons)
				
		/// <summary>
		/// Exit from the VirtualGARRALIA270
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			// Disconnect runs before the message loop of this thread ends.
			DisconnectGARRALIA270();
			Application.ExitThread();
		}
				
		/// <summary>
		/// called by MainForm, starts the actual connection
		/// in multi-GARRALIA270 mode
		/// </summary>
		/// <param name="t"></param>
		public void ConnectToTarget(Persistency.Model.Target t)
		{
			// The bitmap is recreated green, so the new device starts from a blank display.
			initLcdArea();
			m_target=t;
			p_Title=t.p_name;			
			// A new communication object replaces the previous one for the target's address.
			m_garralia270com = new GARRALIA270Communication(t.p_deviceAddress, m_statusDelegate, m_buttonActionDelegate, m_cmdDelegate, m_dataDelegate, m_updateLcd);
			m_garralia270com.Connect(this,null);
			m_virtualGARRALIA270Connect(this);
			// The whole Device menu stays disabled after this, and nothing shown here enables it
			// again.
			deviceToolStripMenuItem.Enabled=false;
			connectToolStripMenuItem1.Enabled=false;
			disconnectToolStripMenuItem.Enabled=true;			
			status.Text="GARRALIA270 connected.";
			// Show comes last, so the window appears only after the connection has been started.
			Show();
		}
		#region topmenu methods
		/// <summary>
		/// handles Connect from menu
		/// starts ShowConnectForm form
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void connectToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			ShowConnectForm(sender,e);
		}
		
		/// <summary>
		/// shows ShowConnectForm
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void ShowConnectForm(object sender, EventArgs e) 
		{
			ConnectionForm cf = new ConnectionForm();
			// On cancel the existing communication object and menu state are left as they were.
			if(cf.ShowDialog() == DialogResult.OK) 
			{
				// The bitmap is recreated green, so the new device starts from a blank display.
				initLcdArea();
				m_garralia270com = new GARRALIA270Communication(cf.p_IPAddress, m_statusDelegate, m_buttonActionDelegate, m_cmdDelegate, m_dataDelegate, m_updateLcd);
				m_garralia270com.Connect(sender,e);
				// Connect stays disabled until DisconnectGARRALIA270 enables it again.
				connectToolStripMenuItem1.Enabled=false;// bit of a hack
				disconnectToolStripMenuItem.Enabled=true;
				m_virtualGARRALIA270Connect(this);
				status.Text="GARRALIA270 connected.";
			}
		}
		
		/// <summary>
		/// shows the AboutBox for the About part of the menu
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			AboutBox a = new AboutBox();
			a.ShowDialog();
		}
		
		private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			pf.ShowDialog();
		}

		#endregion topmenu methods

		#region keyboard coupling/menu stuff

		/// <summary>
		/// keyboard to menu couplings
		/// </summary>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool ProcessDialogKey(Keys keyData) 
		{
			// take screenshot
			if(keyData == (Keys.C | Keys.Control)) 
			{
				takeScreenshotToolStripMenuItem_Click(this,null);
			}
			// save screenshot
			else if(keyData == (Keys.S | Keys.Control)) 
			{
				saveToolStripMenuItem_Click(this,null);
			}
			// modes switch
			else if(keyData == (Keys.M | Keys.Control)) 
			{
				// The mode is read from and written back to the application config file. The new
				// value only takes effect after a restart, as the messages say.
				XMLAppConfig cf = new XMLAppConfig();
				bool multimode=false;
				cf.LoadAppConfigParameters(ref multimode);
				if(multimode) 
				{
					MessageBox.Show("Activated single mode, restart the application.");
					multimode=false;
				} 
				else 
				{
					MessageBox.Show("Activated multi mode, restart the application.");
					multimode=true;
				}
				cf.StoreAppConfigParameters(multimode);
			}
			// freeze screen
			else if(keyData == (Keys.F | Keys.Control)) 
			{
				ToggleFreezeScreen();
			}
			// The shortcuts are handled first, and then the key is always passed on to the base
			// class.
			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// take a snapshot and put into the clipboard
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void takeScreenshotToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Copies the bitmap as currently drawn, so a frozen screen is copied as frozen.
			Clipboard.SetImage(m_Lcd);
			// print a short message on the status bar for 5 seconds
			status.Text=DateTime.Now.ToLongTimeString()+" Captured current screen in your clipboard.";
			// initialize the timer; the one of an earlier screenshot is stopped first
			if(m_StatusBarTimer != null)
				m_StatusBarTimer.Stop();
			m_StatusBarTimer = new System.Windows.Forms.Timer();
			m_StatusBarTimer.Interval = 5000;
			m_StatusBarTimer.Tick += new System.EventHandler(OnStatusBarEvent);
			m_StatusBarTimer.Start();
		}

		/// <summary>
		/// clear the statusbar text and stops the timer
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void OnStatusBarEvent(Object sender, EventArgs e) 
		{
			status.Text="";
			m_StatusBarTimer.Stop();
		}

		/// <summary>
		/// save a snapshot as file either as GIF, JPEG or Bitmap/BMP
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();

			saveFileDialog.Title = "Specify a screenshot filename";
			saveFileDialog.FilterIndex = 1;
			saveFileDialog.OverwritePrompt = true;

			// The preferred format only decides which filter comes first. With FilterIndex 1 that
			// format becomes the default in the dialog.
			switch(pf.bitmapselection) 
			{
				case 0: saveFileDialog.Filter = "JPEG files (*.jpg)|*.jpg|Gif files (*.gif)|*.gif|Bitmap files (*.bmp)|*.bmp"; break;
				case 1: saveFileDialog.Filter = "Gif files (*.gif)|*.gif|JPEG files (*.jpg)|*.jpg|Bitmap files (*.bmp)|*.bmp"; break;
				case 2: saveFileDialog.Filter = "Bitmap files (*.bmp)|*.bmp|JPEG files (*.jpg)|*.jpg|Gif files (*.gif)|*.gif"; break;
				default: saveFileDialog.Filter = "JPEG files (*.jpg)|*.jpg|Gif files (*.gif)|*.gif|Bitmap files (*.bmp)|*.bmp"; break;
			}
			
			if(saveFileDialog.ShowDialog() == DialogResult.Cancel)
				return;
			
			string ext = Path.GetExtension(saveFileDialog.FileName).ToLower();
			// The extension is lowercased first. ".jpeg" is accepted even though no filter offers
			// it.
			if(ext!=".bmp" && ext!=".gif" && ext!= ".jpg" && ext!= ".jpeg") 
			{
				MessageBox.Show(String.Format("Invalid file extention '{0}'",ext),"Screenshot error",MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
					
			// Any other extension matches no case, so nothing is written to disk.
			switch(Path.GetExtension(saveFileDialog.FileName).ToLower())   
			{       
				case ".jpg" :
				case ".jpeg" :
					m_Lcd.Save(saveFileDialog.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
					break;                      
				case ".gif" :
					m_Lcd.Save(saveFileDialog.FileName, System.Drawing.Imaging.ImageFormat.Gif);
					break;   
				case ".bmp" :
					m_Lcd.Save(saveFileDialog.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
					break;                                                    
			}             
		}

		/// <summary>
		/// turns on and off the update function to hold the display output
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void freezeScreenCTRLFToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ToggleFreezeScreen();
		}

		private void ToggleFreezeScreen() 
		{
			// While frozen, UpdateLcd skips drawing, but incoming display data still goes into the
			// buffer.
			if (m_holdLcd!=true) 
			{
				m_holdLcd=true;
				status.Text=DateTime.Now.ToLongTimeString()+" Screen frozen. Press CTRL+F to unfreeze.";
			}
			else 
			{
				m_holdLcd=false;
				// Unfreezing only clears the message. The display catches up on the next update.
				status.Text="";
			}
		}
		#endregion keyboard coupling/menu stuff
		
		private void PictureBox_Down_Click(object sender, EventArgs e)
		{
		}
		private void PictureBox_Fct1_Click(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// called by the menu item "disconnect."
		/// terminated all connections
		/// </summary>
		/// <param name="sender">object sending an event</param>
		/// <param name="e">event arguments</param>
		private void disconnectToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DisconnectGARRALIA270();
		}

		/// <summary>
		/// terminates all existing connections, called by the user
		/// </summary>
		public void DisconnectGARRALIA270() 
		{
			m_garralia270com.Disconnect();
			// Both hook delegates are called unconditionally, so they must never be null.
			m_virtualGARRALIA270Disconnect(this);
			// Re-enables Connect so a new connection can be made.
			connectToolStripMenuItem1.Enabled=true;
			disconnectToolStripMenuItem.Enabled=false;
			status.Text="GARRALIA270 disconnected.";
		}

		#region properties and getters/setters

		/// <summary>
		/// title bar, region
		/// </summary>
		public string p_Title 
		{
			get {return m_title;} 
			set
			{
				m_title=value;
				// Setting the title also updates the window caption.
				this.Text="VirtualGARRALIA270 - "+m_title;
			}
		} 
		
		/// <summary>
		/// IP address of the connected GARRALIA270
		/// </summary>
		public string p_Address 
		{
			get {return m_address;} 
			set {m_address=value;}
		}

		/// <summary>
		/// GARRALIA270 target class (for multi-mode)
		/// </summary>
		public Persistency.Model.Target p_Target
		{
			get {return m_target;} 
			set {m_target=value;}
		}
		#endregion properties and getters/setters

		private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Closing always runs the disconnect path, even if no connection was ever made.
			disconnectToolStripMenuItem_Click(this,null);
		}

		#region Dispose (Window Form Designer generated methods)
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion Dispose (Window Form Designer generated methods)

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.takeScreenshotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.freezeScreenCTRLFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.connectToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuStrip = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.StatusStrip = new System.Windows.Forms.StatusStrip();
			this.PictureBox_Fct3 = new System.Windows.Forms.PictureBox();
			this.PictureBox_Fct2 = new System.Windows.Forms.PictureBox();
			this.PictureBox_Fct1 = new System.Windows.Forms.PictureBox();
			this.PictureBox_MemPlus = new System.Windows.Forms.PictureBox();
			this.PictureBox_MemSave = new System.Windows.Forms.PictureBox();
			this.PictureBox_Power = new System.Windows.Forms.PictureBox();
			this.PictureBox_Backlight = new System.Windows.Forms.PictureBox();
			this.PictureBox_Right = new System.Windows.Forms.PictureBox();
			this.PictureBox_Left = new System.Windows.Forms.PictureBox();
			this.PictureBox_Down = new System.Windows.Forms.PictureBox();
			this.PictureBox_Enter = new System.Windows.Forms.PictureBox();
			this.PictureBox_Up = new System.Windows.Forms.PictureBox();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Fct3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Fct2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Fct1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_MemPlus)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_MemSave)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Power)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Backlight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Right)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Left)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Down)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Enter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Up)).BeginInit();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.deviceToolStripMenuItem,
            this.aboutToolStripMenuItem1});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(298, 24);
			this.menuStrip1.TabIndex = 31;
			this.menuStrip1.Text = "MenuStripItem";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.takeScreenshotToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.freezeScreenCTRLFToolStripMenuItem,
            this.preferencesToolStripMenuItem,
            this.exitToolStripMenuItem2});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// takeScreenshotToolStripMenuItem
			// 
			this.takeScreenshotToolStripMenuItem.Name = "takeScreenshotToolStripMenuItem";
			this.takeScreenshotToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
			this.takeScreenshotToolStripMenuItem.Text = "Take screenshot (CTRL+C)";
			this.takeScreenshotToolStripMenuItem.Click += new System.EventHandler(this.takeScreenshotToolStripMenuItem_Click);
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
			this.saveToolStripMenuItem.Text = "Save screenshot (CTRL+S)";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			// 
			// freezeScreenCTRLFToolStripMenuItem
			// 
			this.freezeScreenCTRLFToolStripMenuItem.Name = "freezeScreenCTRLFToolStripMenuItem";
			this.freezeScreenCTRLFToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
			this.freezeScreenCTRLFToolStripMenuItem.Text = "Freeze screen (CTRL+F)";
			this.freezeScreenCTRLFToolStripMenuItem.Click += new System.EventHandler(this.freezeScreenCTRLFToolStripMenuItem_Click);
			// 
			// preferencesToolStripMenuItem
			// 
			this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
			this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
			this.preferencesToolStripMenuItem.Text = "Preferences";
			this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
			// 
			// exitToolStripMenuItem2
			// 
			this.exitToolStripMenuItem2.Name = "exitToolStripMenuItem2";
			this.exitToolStripMenuItem2.Size = new System.Drawing.Size(213, 22);
			this.exitToolStripMenuItem2.Text = "Exit";
			this.exitToolStripMenuItem2.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
			// 
			// deviceToolStripMenuItem
			// 
			this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem1,
            this.disconnectToolStripMenuItem});
			this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
			this.deviceToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
			this.deviceToolStripMenuItem.Text = "Device";
			// 
			// connectToolStripMenuItem1
			// 
			this.connectToolStripMenuItem1.Name = "connectToolStripMenuItem1";
			this.connectToolStripMenuItem1.Size = new System.Drawing.Size(133, 22);
			this.connectToolStripMenuItem1.Text = "Connect";
			this.connectToolStripMenuItem1.Click += new System.EventHandler(this.connectToolStripMenuItem1_Click);
			// 
			// disconnectToolStripMenuItem
			// 
			this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
			this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
			this.disconnectToolStripMenuItem.Text = "Disconnect";
			this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
			// 
			// aboutToolStripMenuItem1
			// 
			this.aboutToolStripMenuItem1.Name = "aboutToolStripMenuItem1";
			this.aboutToolStripMenuItem1.Size = new System.Drawing.Size(52, 20);
			this.aboutToolStripMenuItem1.Text = "About";
			this.aboutToolStripMenuItem1.Click += new System.EventHandler(this.aboutToolStripMenuItem1_Click);
			// 
			// MenuStrip
			// 
			this.MenuStrip.Name = "MenuStrip";
			this.MenuStrip.Size = new System.Drawing.Size(51, 20);
			this.MenuStrip.Text = "Device";
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.exitToolStripMenuItem.Text = "Exit";
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
			this.aboutToolStripMenuItem.Text = "About";
			// 
			// StatusStrip
			// 
			this.StatusStrip.Location = new System.Drawing.Point(0, 746);
			this.StatusStrip.Name = "StatusStrip";
			this.StatusStrip.Size = new System.Drawing.Size(298, 22);
			this.StatusStrip.SizingGrip = false;
			this.StatusStrip.TabIndex = 32;
			this.StatusStrip.Text = "statusStrip1";
			// 
			// PictureBox_Fct3
			// 
			this.PictureBox_Fct3.BackColor = System.Drawing.Color.Transparent;
			this.PictureBox_Fct3.Image = global::virtualsdt270.Properties.Resources.Button_Function_Up_50x50;
			this.PictureBox_Fct3.Location = new System.Drawing.Point(198, 325);
			this.PictureBox_Fct3.Name = "PictureBox_Fct3";
			this.PictureBox_Fct3.Size = new System.Drawing.Size(50, 50);
			this.PictureBox_Fct3.TabIndex = 28;
			this.PictureBox_Fct3.TabStop = false;
			this.PictureBox_Fct3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_Fct3_Down);
			this.PictureBox_Fct3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_Fct3_Up);
			// 
			// PictureBox_Fct2
			// 
			this.PictureBox_Fct2.BackColor = System.Drawing.Color.Transparent;
			this.PictureBox_Fct2.Image = global::virtualsdt270.Properties.Resources.Button_Function_Up_50x50;
			this.PictureBox_Fct2.Location = new System.Drawing.Point(124, 325);
			this.PictureBox_Fct2.Name = "PictureBox_Fct2";
			this.PictureBox_Fct2.Size = new System.Drawing.Size(50, 50);
			this.PictureBox_Fct2.TabIndex = 27;
			this.PictureBox_Fct2.TabStop = false;
			this.PictureBox_Fct2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_Fct2_Down);
			this.PictureBox_Fct2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_Fct2_Up);
			// 
			// PictureBox_Fct1
			// 
			this.PictureBox_Fct1.BackColor = System.Drawing.Color.Transparent;
			this.PictureBox_Fct1.Image = global::virtualsdt270.Properties.Resources.Button_Function_Up_50x50;
			this.PictureBox_Fct1.Location = new System.Drawing.Point(57, 325);
			this.PictureBox_Fct1.Name = "PictureBox_Fct1";
			this.PictureBox_Fct1.Size = new System.Drawing.Size(50, 50);
			this.PictureBox_Fct1.TabIndex = 26;
			this.PictureBox_Fct1.TabStop = false;
			this.PictureBox_Fct1.Click += new System.EventHandler(this.PictureBox_Fct1_Click);
			this.PictureBox_Fct1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_Fct1_Down);
			this.PictureBox_Fct1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_Fct1_Up);
			// 
			// PictureBox_MemPlus
			// 
			this.PictureBox_MemPlus.BackColor = System.Drawing.Color.Transparent;
			this.PictureBox_MemPlus.Image = global::virtualsdt270.Properties.Resources.Button_MemPlus_Up_50x50;
			this.PictureBox_MemPlus.Location = new System.Drawing.Point(174, 399);
			this.PictureBox_MemPlus.Name = "PictureBox_MemPlus";
			this.PictureBox_MemPlus.Size = new System.Drawing.Size(50, 50);
			this.PictureBox_MemPlus.TabIndex = 25;
			this.PictureBox_MemPlus.TabStop = false;
			this.PictureBox_MemPlus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_MemPlus_Down);
			this.PictureBox_MemPlus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_MemPlus_Up);
			// 
			// PictureBox_MemSave
			// 
			this.PictureBox_MemSave.BackColor = System.Drawing.Color.Transparent;
			this.PictureBox_MemSave.Image = global::virtualsdt270.Properties.Resources.Button_MemStore_Up_50x50;
			this.PictureBox_MemSave.Location = new System.Drawing.Point(74, 399);
			this.PictureBox_MemSave.Name = "PictureBox_MemSave";
			this.PictureBox_MemSave.Size = new System.Drawing.Size(50, 50);
			this.PictureBox_MemSave.TabIndex = 24;
			this.PictureBox_MemSave.TabStop = false;
			this.PictureBox_MemSave.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_MemSave_Down);
			this.PictureBox_MemSave.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_MemSave_Up);
			// 
			// PictureBox_Power
			// 
			this.PictureBox_Power.BackColor = System.Drawing.Color.Transparent;
			this.PictureBox_Power.Image = global::virtualsdt270.Properties.Resources.Button_Power_Up_50x50;
			this.PictureBox_Power.Location = new System.Drawing.Point(174, 650);
			this.PictureBox_Power.Name = "PictureBox_Power";
			this.PictureBox_Power.Size = new System.Drawing.Size(50, 50);
			this.PictureBox_Power.TabIndex = 23;
			this.PictureBox_Power.TabStop = false;
			this.PictureBox_Power.Click += new System.EventHandler(this.PictureBox_Power_Click);
			// 
			// PictureBox_Backlight
			// 
			this.PictureBox_Backlight.BackColor = System.Drawing.Color.Transparent;
			this.PictureBox_Backlight.Image = global::virtualsdt270.Properties.Resources.Button_Backlight_Up_50x50;
			this.PictureBox_Backlight.Location = new System.Drawing.Point(74, 650);
			this.PictureBox_Backlight.Name = "PictureBox_Backlight";
			this.PictureBox_Backlight.Size = new System.Drawing.Size(50, 50);
			this.PictureBox_Backlight.TabIndex = 22;
			this.PictureBox_Backlight.TabStop = false;
			this.PictureBox_Backlight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_Backlight_Down);
			this.PictureBox_Backlight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_Backlight_Up);
			// 
			// PictureBox_Right
			// 
			this.PictureBox_Right.BackColor = System.Drawing.Color.Transparent;
			this.PictureBox_Right.Image = global::virtualsdt270.Properties.Resources.Button_Right_Up_46x100;
			this.PictureBox_Right.Location = new System.Drawing.Point(188, 501);
			this.PictureBox_Right.Name = "PictureBox_Right";
			this.PictureBox_Right.Size = new System.Drawing.Size(46, 100);
			this.PictureBox_Right.TabIndex = 20;
			this.PictureBox_Right.TabStop = false;
			this.PictureBox_Right.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_Right_Down);
			this.PictureBox_Right.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_Right_Up);
			// 
			// PictureBox_Left
			// 
			this.PictureBox_Left.BackColor = System.Drawing.Color.Transparent;
			this.PictureBox_Left.Image = global::virtualsdt270.Properties.Resources.Button_Left_Up_46x100;
			this.PictureBox_Left.Location = new System.Drawing.Point(61, 501);
			this.PictureBox_Left.Name = "PictureBox_Left";
			this.PictureBox_Left.Size = new System.Drawing.Size(46, 100);
			this.PictureBox_Left.TabIndex = 19;
			this.PictureBox_Left.TabStop = false;
			this.PictureBox_Left.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_Left_Down);
			this.PictureBox_Left.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_Left_Up);
			// 
			// PictureBox_Down
			// 
			this.PictureBox_Down.BackColor = System.Drawing.Color.Transparent;
			this.PictureBox_Down.Image = global::virtualsdt270.Properties.Resources.Button_Down_Up_100x46;
			this.PictureBox_Down.Location = new System.Drawing.Point(100, 590);
			this.PictureBox_Down.Name = "PictureBox_Down";
			this.PictureBox_Down.Size = new System.Drawing.Size(100, 50);
			this.PictureBox_Down.TabIndex = 18;
			this.PictureBox_Down.TabStop = false;
			this.PictureBox_Down.Click += new System.EventHandler(this.PictureBox_Down_Click);
			this.PictureBox_Down.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_Down_Down);
			this.PictureBox_Down.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_Down_Up);
			// 
			// PictureBox_Enter
			// 
			this.PictureBox_Enter.BackColor = System.Drawing.Color.Transparent;
			this.PictureBox_Enter.Image = global::virtualsdt270.Properties.Resources.Button_Enter_Up_50x50;
			this.PictureBox_Enter.Location = new System.Drawing.Point(124, 528);
			this.PictureBox_Enter.Name = "PictureBox_Enter";
			this.PictureBox_Enter.Size = new System.Drawing.Size(50, 50);
			this.PictureBox_Enter.TabIndex = 17;
			this.PictureBox_Enter.TabStop = false;
			this.PictureBox_Enter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_Enter_Down);
			this.PictureBox_Enter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_Enter_Up);
			// 
			// PictureBox_Up
			// 
			this.PictureBox_Up.BackColor = System.Drawing.Color.Transparent;
			this.PictureBox_Up.Image = global::virtualsdt270.Properties.Resources.Button_Up_Up_100x46;
			this.PictureBox_Up.Location = new System.Drawing.Point(100, 465);
			this.PictureBox_Up.Name = "PictureBox_Up";
			this.PictureBox_Up.Size = new System.Drawing.Size(100, 46);
			this.PictureBox_Up.TabIndex = 21;
			this.PictureBox_Up.TabStop = false;
			this.PictureBox_Up.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_Up_Down);
			this.PictureBox_Up.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Btn_Up_Up);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = global::virtualsdt270.Properties.Resources.GARRALIA270Cover;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(298, 768);
			this.Controls.Add(this.StatusStrip);
			this.Controls.Add(this.PictureBox_Fct3);
			this.Controls.Add(this.PictureBox_Fct2);
			this.Controls.Add(this.PictureBox_Fct1);
			this.Controls.Add(this.PictureBox_MemPlus);
			this.Controls.Add(this.PictureBox_MemSave);
			this.Controls.Add(this.PictureBox_Power);
			this.Controls.Add(this.PictureBox_Backlight);
			this.Controls.Add(this.PictureBox_Right);
			this.Controls.Add(this.PictureBox_Left);
			this.Controls.Add(this.PictureBox_Down);
			this.Controls.Add(this.PictureBox_Enter);
			this.Controls.Add(this.PictureBox_Up);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.Text = "Virtual GARRALIA270";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Fct3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Fct2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Fct1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_MemPlus)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_MemSave)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Power)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Backlight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Right)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Left)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Down)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Enter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox_Up)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Windows Form Designer generated code
		
	}
}
