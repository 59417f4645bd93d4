using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace dalveTra
{
	/// <summary>
	/// Functions shared by the program's forms.
	/// </summary>
	public class publicFunction
	{
		// The folder the program's image files are read from, ending in a directory separator.
		public static string m_strCurrentFilePath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;

		public enum FormType
		{
			FT_SubForm
		}

		/////////////////////////////////////////////////////////////////
		// 函数名：DrawFormBackgroundImage
		// 功  能：绘制窗口的背景：深色标题栏，浅色窗体和细边框。
		// 参  数：FormType formType，窗口的类型。
		//         Graphics g，int width，int height。
		/////////////////////////////////////////////////////////////////
		public static void DrawFormBackgroundImage(FormType formType, Graphics g, int width, int height)
		{
			g.Clear(Color.FromArgb(240, 244, 248));
			using (Brush titleBrush = new SolidBrush(Color.FromArgb(32, 63, 81)))
			{
				g.FillRectangle(titleBrush, 0, 0, width, 24);
			}
			using (Pen borderPen = new Pen(Color.FromArgb(32, 63, 81)))
			{
				g.DrawRectangle(borderPen, 0, 0, width - 1, height - 1);
			}
		}
		/////////////////////////////////////////////////////////////////
		// 函数名：SetWindowRegion
		// 功  能：窗口的形状：圆角矩形。
		// 参  数：int width，int height。
		/////////////////////////////////////////////////////////////////
		public static Region SetWindowRegion(int width, int height)
		{
			int diameter = 10;
			GraphicsPath path = new GraphicsPath();
			path.AddArc(0, 0, diameter, diameter, 180, 90);
			path.AddArc(width - diameter, 0, diameter, diameter, 270, 90);
			path.AddArc(width - diameter, height - diameter, diameter, diameter, 0, 90);
			path.AddArc(0, height - diameter, diameter, diameter, 90, 90);
			path.CloseFigure();
			return new Region(path);
		}
	}
}
