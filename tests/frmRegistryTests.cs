/*
 * Tests drive frmRegistry by calling its protected On... handlers through reflection and then
 * pumping messages with Application.DoEvents, so that handlers and repaints finish before each
 * assertion. SetUp gives every test a newly shown dialog, and TearDown disposes it. The checks
 * cover the painted title bar and rounded region, left-button dragging, hover image swaps compared
 * against the PNG files in publicFunction.m_strCurrentFilePath, the two closing labels, the order
 * link and the message shown for a refused code.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace dalveTra.Tests
{
	/// <summary>
	/// The registration dialog's jobs, driven on the dialog as the program builds it.
	/// </summary>
	[TestFixture]
	public class frmRegistryTests
	{
		private frmRegistry m_frmRegistry;

		[SetUp]
		public void showDialog()
		{
			m_frmRegistry = new frmRegistry();
			m_frmRegistry.Show();
			// Lets the shown form handle its queued messages, such as load and paint, before a
			// test reads its state.
			Application.DoEvents();
		}

		[TearDown]
		public void closeDialog()
		{
			m_frmRegistry.Dispose();
		}

		// Calls a protected On... method of the control, as the window system would.
		private static void raiseEvent(Control control, string strMethod, EventArgs e)
		{
			// Passing e.GetType() as the only parameter type selects the overload that takes
			// exactly that argument type, for example OnMouseDown(MouseEventArgs).
			control.GetType().GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { e.GetType() }, null).Invoke(control, new object[] { e });
			Application.DoEvents();
		}

		private void mouseEvent(string strMethod, MouseButtons button, int x, int y)
		{
			raiseEvent(m_frmRegistry, strMethod, new MouseEventArgs(button, 1, x, y, 0));
		}

		private Color imageColor(string strLabel)
		{
			// One pixel of the label's current image is enough to tell which of two files it came
			// from, because the tests compare it with the same pixel of each file.
			return ((Bitmap)((Label)m_frmRegistry.Controls[strLabel]).Image).GetPixel(1, 1);
		}

		private static Color fileColor(string strFile)
		{
			using (Bitmap bitmap = new Bitmap(publicFunction.m_strCurrentFilePath + strFile))
			{
				return bitmap.GetPixel(1, 1);
			}
		}

		[Test]
		public void openShowsTitleImagesShapeAndBackground()
		{
			Assert.IsTrue(m_frmRegistry.Visible);
			Assert.AreEqual("veldeBex Registry Cleaner", m_frmRegistry.Controls["label6"].Text);
			foreach (string strLabel in new string[] { "LblClose", "LblRegister", "LblOrder", "LblOrderLater", "label7" })
			{
				Assert.IsNotNull(((Label)m_frmRegistry.Controls[strLabel]).Image, strLabel);
			}
			using (Graphics g = m_frmRegistry.CreateGraphics())
			{
				Assert.IsNotNull(m_frmRegistry.Region);
				// The corner point falls outside the 10-pixel arc cut by the rounded region, while
				// the middle of the right edge stays inside it.
				Assert.IsFalse(m_frmRegistry.Region.IsVisible(0, 0, g));
				Assert.IsTrue(m_frmRegistry.Region.IsVisible(m_frmRegistry.Width - 1, m_frmRegistry.Height / 2, g));
			}
			using (Bitmap bitmap = new Bitmap(m_frmRegistry.Width, m_frmRegistry.Height))
			{
				m_frmRegistry.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
				// The point at y = 12 lies in the 24-pixel title bar and the point at y = 90 lies
				// in the body, so the title bar must be the darker of the two.
				Assert.Less(bitmap.GetPixel(300, 12).GetBrightness(), bitmap.GetPixel(300, 90).GetBrightness());
			}
		}

		[Test]
		public void leftButtonDragsTheFormUntilReleased()
		{
			Cursor.Position = new Point(300, 200);
			mouseEvent("OnMouseDown", MouseButtons.Left, 40, 10);
			Cursor.Position = new Point(500, 300);
			mouseEvent("OnMouseMove", MouseButtons.Left, 240, 110);
			// Expected location is the new cursor position minus the press point: 500 - 40 = 460
			// and 300 - 10 = 290.
			Assert.AreEqual(new Point(460, 290), m_frmRegistry.Location);

			mouseEvent("OnMouseUp", MouseButtons.Left, 40, 10);
			Cursor.Position = new Point(520, 320);
			mouseEvent("OnMouseMove", MouseButtons.None, 60, 30);
			// After the button is released, further moves must leave the form where it is.
			Assert.AreEqual(new Point(460, 290), m_frmRegistry.Location);

			mouseEvent("OnMouseDown", MouseButtons.Right, 40, 10);
			Cursor.Position = new Point(540, 340);
			mouseEvent("OnMouseMove", MouseButtons.Right, 80, 50);
			// A press with the right button must not start a drag.
			Assert.AreEqual(new Point(460, 290), m_frmRegistry.Location);
		}

		[Test]
		public void hoverSwapsHotAndNormalImages()
		{
			foreach (string strLabel in new string[] { "LblClose", "LblRegister", "LblOrder", "LblOrderLater" })
			{
				// The close icon uses the BtnClose images and the other three labels use the
				// BtnComm images.
				string strKind = strLabel == "LblClose" ? "BtnClose" : "BtnComm";
				raiseEvent(m_frmRegistry.Controls[strLabel], "OnMouseEnter", EventArgs.Empty);
				Assert.AreEqual(fileColor(strKind + "Hot.PNG"), imageColor(strLabel), strLabel);
				raiseEvent(m_frmRegistry.Controls[strLabel], "OnMouseLeave", EventArgs.Empty);
				Assert.AreEqual(fileColor(strKind + "Normal.PNG"), imageColor(strLabel), strLabel);
			}
		}

		[Test]
		public void closeIconAndOrderLaterCloseTheDialog()
		{
			raiseEvent(m_frmRegistry.Controls["LblClose"], "OnClick", EventArgs.Empty);
			Assert.IsTrue(m_frmRegistry.IsDisposed);
			// The first dialog is already disposed, so a second one is shown, and TearDown
			// disposes that one.
			showDialog();
			raiseEvent(m_frmRegistry.Controls["LblOrderLater"], "OnClick", EventArgs.Empty);
			Assert.IsTrue(m_frmRegistry.IsDisposed);
		}

		[Test]
		public void orderOpensThePurchasePageInTheBrowser()
		{
			string strLog = Path.GetTempFileName();
			Environment.SetEnvironmentVariable("IEXPLORE_LOG", strLog);
			raiseEvent(m_frmRegistry.Controls["LblOrder"], "OnClick", EventArgs.Empty);
			// Polls for up to 50 × 100 ms, about five seconds, until the browser has written the
			// address to the log file.
			for (int i = 0; i < 50 && new FileInfo(strLog).Length == 0; i++)
			{
				Thread.Sleep(100);
			}
			Assert.AreEqual("http://www.veldebex.example/buy/buy-registry-cleaner.html\n", File.ReadAllText(strLog));
			Assert.IsFalse(m_frmRegistry.IsDisposed);
			File.Delete(strLog);
		}

		[Test]
		public void registerTellsTheUserTheLicenceLibraryRefusedTheCode()
		{
			string strMessage = null;
			// A Windows Forms timer ticks on the UI thread while the modal message box runs its
			// own loop, so it can read the box's text and close it, which lets the click handler
			// return.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				Form messageBox = Application.OpenForms[Application.OpenForms.Count - 1];
				if (messageBox != m_frmRegistry)
				{
					timer.Stop();
					// Mono's MessageBox form keeps its text in this field.
					strMessage = (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(messageBox);
					messageBox.Close();
				}
			};
			timer.Start();
			m_frmRegistry.Controls["textBox1"].Text = "  ABCD-1234  ";
			raiseEvent(m_frmRegistry.Controls["LblRegister"], "OnClick", EventArgs.Empty);
			Assert.AreEqual("The registration code is invalid.", strMessage);
			Assert.IsFalse(m_frmRegistry.IsDisposed);
			// The spaces around the code must be left in the text box as they were typed.
			Assert.AreEqual("  ABCD-1234  ", m_frmRegistry.Controls["textBox1"].Text);
		}
	}
}
