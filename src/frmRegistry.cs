/*
 * A borderless registration dialog: the user enters a code, and a native routine accepts or
 * rejects it. Clicking the form body on its own drags the window, using a saved cursor offset and
 * a flag shared by the mouse handlers. The three button labels and the close label swap hover
 * images loaded from files on disk. Painting and the window shape come from shared helpers in
 * publicFunction, and the shape is rebuilt from the current size on every resize.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;

using System.Runtime.InteropServices;
using Microsoft.Win32; 

namespace dalveTra
{
	/// <summary>
	/// Summary description for frmRegistry.
	/// </summary>
	public class frmRegistry : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label LblAboutRegistryCode;
		private System.Windows.Forms.Label LblClose;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label LblRegister;
		private System.Windows.Forms.Label LblOrder;
		private System.Windows.Forms.Label LblOrderLater;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;

		
		/// <summary>
		/// Holds the negated click point inside the form, so adding it to the screen cursor
		/// position gives the new form location.
		/// </summary>
		private Point mouseOff;//鼠标移动位置变量
		/// <summary>
		/// True from a left-button press on the form until the button is released; MouseMove moves
		/// the window only while it is set.
		/// </summary>
		private bool leftFlag;

		/// <summary>
		/// Gets the trimmed registration code; LblRegister_Click treats IntPtr.Zero as a rejected
		/// code and any other value as accepted.
		/// </summary>
		[DllImport("Kernel32.dll",EntryPoint="DoRegistrationSingle",CharSet=CharSet.Auto)]
		public static extern IntPtr DoRegistrationSingle(string key);

		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose releases the component container; the base call runs in
			// both cases.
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
			this.LblAboutRegistryCode = new System.Windows.Forms.Label();
			this.LblClose = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.LblRegister = new System.Windows.Forms.Label();
			this.LblOrder = new System.Windows.Forms.Label();
			this.LblOrderLater = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRegistry));
			System.Windows.Forms.Label label4;
			System.Windows.Forms.Label label5;
			label4 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label4
			// 
			label4.BackColor = System.Drawing.Color.Transparent;
			label4.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			label4.Location = new System.Drawing.Point(24, 159);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(495, 28);
			label4.TabIndex = 10;
			label4.Text = "To purchase veldeBex Registry Cleaner please click \"Order\" or click \"Order Later" +
				"\" to access trial version.";
			// 
			// label5
			// 
			label5.BackColor = System.Drawing.Color.Transparent;
			label5.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			label5.Location = new System.Drawing.Point(24, 186);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(474, 14);
			label5.TabIndex = 11;
			label5.Text = "Please visit:";
			// 
			// LblAboutRegistryCode
			// 
			this.LblAboutRegistryCode.BackColor = System.Drawing.Color.Transparent;
			this.LblAboutRegistryCode.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LblAboutRegistryCode.ForeColor = System.Drawing.Color.Black;
			this.LblAboutRegistryCode.Location = new System.Drawing.Point(24, 56);
			this.LblAboutRegistryCode.Name = "LblAboutRegistryCode";
			this.LblAboutRegistryCode.Size = new System.Drawing.Size(148, 27);
			this.LblAboutRegistryCode.TabIndex = 0;
			this.LblAboutRegistryCode.Text = "Registration code:";
			// 
			// LblClose
			// 
			this.LblClose.BackColor = System.Drawing.Color.Transparent;
			this.LblClose.Image = ((System.Drawing.Image)(resources.GetObject("LblClose.Image")));
			this.LblClose.Location = new System.Drawing.Point(465, 0);
			this.LblClose.Name = "LblClose";
			this.LblClose.Size = new System.Drawing.Size(47, 19);
			this.LblClose.TabIndex = 4;
			this.LblClose.Click += new System.EventHandler(this.LblClose_Click);
			this.LblClose.MouseEnter += new System.EventHandler(this.LblClose_MouseEnter);
			this.LblClose.MouseLeave += new System.EventHandler(this.LblClose_MouseLeave);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(179, 55);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(317, 21);
			this.textBox1.TabIndex = 5;
			// 
			// LblRegister
			// 
			this.LblRegister.BackColor = System.Drawing.Color.Transparent;
			this.LblRegister.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.LblRegister.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(32)), ((System.Byte)(63)), ((System.Byte)(81)));
			this.LblRegister.Image = ((System.Drawing.Image)(resources.GetObject("LblRegister.Image")));
			this.LblRegister.Location = new System.Drawing.Point(23, 104);
			this.LblRegister.Name = "LblRegister";
			this.LblRegister.Size = new System.Drawing.Size(131, 31);
			this.LblRegister.TabIndex = 6;
			this.LblRegister.Text = "Register";
			this.LblRegister.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.LblRegister.Click += new System.EventHandler(this.LblRegister_Click);
			this.LblRegister.MouseEnter += new System.EventHandler(this.LblClose_MouseEnter);
			this.LblRegister.MouseLeave += new System.EventHandler(this.LblClose_MouseLeave);
			// 
			// LblOrder
			// 
			this.LblOrder.BackColor = System.Drawing.Color.Transparent;
			this.LblOrder.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.LblOrder.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(32)), ((System.Byte)(63)), ((System.Byte)(81)));
			this.LblOrder.Image = ((System.Drawing.Image)(resources.GetObject("LblOrder.Image")));
			this.LblOrder.Location = new System.Drawing.Point(230, 104);
			this.LblOrder.Name = "LblOrder";
			this.LblOrder.Size = new System.Drawing.Size(131, 31);
			this.LblOrder.TabIndex = 8;
			this.LblOrder.Text = "Order";
			this.LblOrder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.LblOrder.Click += new System.EventHandler(this.LblOrder_Click);
			this.LblOrder.MouseEnter += new System.EventHandler(this.LblClose_MouseEnter);
			this.LblOrder.MouseLeave += new System.EventHandler(this.LblClose_MouseLeave);
			// 
			// LblOrderLater
			// 
			this.LblOrderLater.BackColor = System.Drawing.Color.Transparent;
			this.LblOrderLater.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.LblOrderLater.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(32)), ((System.Byte)(63)), ((System.Byte)(81)));
			this.LblOrderLater.Image = ((System.Drawing.Image)(resources.GetObject("LblOrderLater.Image")));
			this.LblOrderLater.Location = new System.Drawing.Point(367, 104);
			this.LblOrderLater.Name = "LblOrderLater";
			this.LblOrderLater.Size = new System.Drawing.Size(131, 31);
			this.LblOrderLater.TabIndex = 9;
			this.LblOrderLater.Text = "Order Later";
			this.LblOrderLater.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.LblOrderLater.Click += new System.EventHandler(this.LblOrderLater_Click);
			this.LblOrderLater.MouseEnter += new System.EventHandler(this.LblClose_MouseEnter);
			this.LblOrderLater.MouseLeave += new System.EventHandler(this.LblClose_MouseLeave);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
			this.linkLabel1.LinkVisited = true;
			this.linkLabel1.Location = new System.Drawing.Point(106, 186);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(125, 12);
			this.linkLabel1.TabIndex = 12;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "support@veldebex.example";
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.Transparent;
			this.label7.Image = ((System.Drawing.Image)(resources.GetObject("label7.Image")));
			this.label7.Location = new System.Drawing.Point(6, 1);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(20, 21);
			this.label7.TabIndex = 14;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.BackColor = System.Drawing.Color.Transparent;
			this.label6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.ForeColor = System.Drawing.Color.White;
			this.label6.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.label6.Location = new System.Drawing.Point(30, 5);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(145, 15);
			this.label6.TabIndex = 13;
			this.label6.Text = "veldeBex Registry Cleaner";
			// 
			// frmRegistry
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(531, 228);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(label5);
			this.Controls.Add(label4);
			this.Controls.Add(this.LblOrderLater);
			this.Controls.Add(this.LblOrder);
			this.Controls.Add(this.LblRegister);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.LblClose);
			this.Controls.Add(this.LblAboutRegistryCode);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmRegistry";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "frmRegistry";
			this.Load += new System.EventHandler(this.frmRegistry_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmRegistry_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmRegistry_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmRegistry_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmRegistry_MouseUp);
			this.Resize += new System.EventHandler(this.frmRegistry_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public frmRegistry()
		{
			InitializeComponent();
			// Keeps the dialog off the taskbar, since it opens over a parent form (StartPosition
			// is CenterParent).
			ShowInTaskbar = false;
		}

		#region Function
		/////////////////////////////////////////////////////////////////
		// 函数名：frmRegistry_Paint
		// 功  能：绘制窗口的图像。
		// 参  数：object sender，为引发事件的对象。
		//         PaintEventArgs e。
		/////////////////////////////////////////////////////////////////
		private void frmRegistry_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// With FormBorderStyle set to None there is no system frame, so the whole background,
			// title area included, is drawn here on every Paint.
			publicFunction.DrawFormBackgroundImage( publicFunction.FormType.FT_SubForm, e.Graphics, Width, Height );
		}
		/////////////////////////////////////////////////////////////////
		// 函数名：frmRegistry_MouseDown
		// 功  能：此事件允许鼠标点击窗口顶端实现拖动。
		// 参  数：object sender，为引发事件的对象。
		//         MouseEventArgs e。
		/////////////////////////////////////////////////////////////////
		private void frmRegistry_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button == MouseButtons.Left)//判断用户是否点击了鼠标左键
			{
				// Example: a click at (10,5) stores (-10,-5); with the cursor later at screen
				// (300,200), MouseMove places the form at (290,195), so the grabbed point stays
				// under the cursor.
				mouseOff = new Point(-e.X,-e.Y);//得到变量的值
				leftFlag = true;//点击左键按下时标注为true;
			}
		}
		/////////////////////////////////////////////////////////////////
		// 函数名：frmRegistry_MouseMove
		// 功  能：此事件允许鼠标点击窗口顶端实现拖动。
		// 参  数：object sender，为引发事件的对象。
		//         MouseEventArgs e。
		/////////////////////////////////////////////////////////////////
		private void frmRegistry_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(leftFlag)
			{
				Point mousePos = Control.MousePosition;
				// Control.MousePosition is in screen coordinates, so the offset turns it straight
				// into a form Location.
				mousePos.Offset(mouseOff.X,mouseOff.Y);
				Location = mousePos;
			}
		}

		private void frmRegistry_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (leftFlag)
			{
				leftFlag = false;//释放鼠标后标注为false;
			}
		}

		private void frmRegistry_Resize(object sender, System.EventArgs e)
		{
			// The region is rebuilt from the new Width and Height so the clipped window shape
			// matches the current size.
			Region = publicFunction.SetWindowRegion(Width, Height);
		}

		private void frmRegistry_Load(object sender, System.EventArgs e)
		{
			label6.Text = "veldeBex Registry Cleaner";
			// The size is set before the Resize handler is attached, so the first shape is set here.
			frmRegistry_Resize(sender, e);
		}

		private void LblClose_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}
		///////////////////////////////////////////////////////////////////////////////
		//					关闭“注册”对话框的操作									///
		///////////////////////////////////////////////////////////////////////////////		
		private void LblClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}		
		///////////////////////////////////////////////////////////////////////////////
		//				窗口中关闭图标的事件处理, 鼠标经过和离开事件处理			///
		///////////////////////////////////////////////////////////////////////////////	
		private void LblClose_MouseEnter(object sender, System.EventArgs e)
		{
			// Each MouseEnter loads fresh images from disk, resolved against the application
			// folder held in publicFunction.
			Image commImage = Image.FromFile(publicFunction.m_strCurrentFilePath + "BtnCommHot.PNG");
			Label theLabel = (Label)sender;
			Image oldImage = theLabel.Image;
			// The close label gets its own hot image; the three button labels share the common
			// one, and any other sender keeps its image.
			if (theLabel.Name == "LblClose")
				LblClose.Image = Image.FromFile(publicFunction.m_strCurrentFilePath + "BtnCloseHot.PNG");
			else if(theLabel.Name == "LblRegister")
			{
				LblRegister.Image = commImage;
			}
			else if(theLabel.Name == "LblOrder")
			{
				LblOrder.Image = commImage;
			}
			else if(theLabel.Name == "LblOrderLater")
			{
				LblOrderLater.Image = commImage;
			}
			// Release the replaced image, and the common one where no label took it.
			if (theLabel.Image != oldImage)
				oldImage.Dispose();
			if (theLabel.Image != commImage)
				commImage.Dispose();
		}

		private void LblClose_MouseLeave(object sender, System.EventArgs e)
		{
			// Mirrors MouseEnter, restoring the normal images when the pointer leaves.
			Image commImage = Image.FromFile(publicFunction.m_strCurrentFilePath + "BtnCommNormal.PNG");
			Label theLabel = (Label)sender;
			Image oldImage = theLabel.Image;
			if (theLabel.Name == "LblClose")
				LblClose.Image = Image.FromFile(publicFunction.m_strCurrentFilePath + "BtnCloseNormal.PNG");
			else if(theLabel.Name == "LblRegister")
			{
				LblRegister.Image = commImage;
			}
			else if(theLabel.Name == "LblOrder")
			{
				LblOrder.Image = commImage;
			}
			else if(theLabel.Name == "LblOrderLater")
			{
				LblOrderLater.Image = commImage;
			}
			// Release the replaced image, and the common one where no label took it.
			if (theLabel.Image != oldImage)
				oldImage.Dispose();
			if (theLabel.Image != commImage)
				commImage.Dispose();
		}		
		///////////////////////////////////////////////////////////////////////////////
		//					稍后购买程序的操作										///
		///////////////////////////////////////////////////////////////////////////////		
		private void LblOrderLater_Click(object sender, System.EventArgs e)
		{
			// Closes the dialog without registering, so the program carries on unregistered.
			Close();
		}		
		///////////////////////////////////////////////////////////////////////////////
		//					进行软件注册的操作										///
		///////////////////////////////////////////////////////////////////////////////		
		private void LblRegister_Click(object sender, System.EventArgs e)
		{
			String strLicenseKey;

			// Trim removes surrounding spaces from the code; an empty box is still passed on as an
			// empty string.
			strLicenseKey = textBox1.Text.Trim(); 
			// A rejected code shows a message and leaves the dialog open for another try; an
			// accepted one closes it.
			if (DoRegistrationSingle(strLicenseKey) == IntPtr.Zero)
			{
				MessageBox.Show("The registration code is invalid.", "veldeBex Registry Cleaner");
			}
			else
			{
				Close();
			}
		}
		///////////////////////////////////////////////////////////////////////////////
		//					打开网页购买注册									///
		///////////////////////////////////////////////////////////////////////////////		
		private void LblOrder_Click(object sender, System.EventArgs e)
		{
			// Opens the order page in Internet Explorer and returns at once without waiting for
			// it.
			Process Proc = new Process();
			Proc.StartInfo.FileName = "iexplore.exe";
			Proc.StartInfo.Arguments = "http://www.veldebex.example/buy/buy-registry-cleaner.html";
			Proc.Start();            
			// Dispose frees only this Process object; the browser it started keeps running.
			Proc.Dispose();
		}
		#endregion
	}
}
