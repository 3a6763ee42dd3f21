/*
 * Shows a bitmap as a borderless layered window with per-pixel alpha. CreateParams adds
 * WS_EX_LAYERED, which UpdateLayeredWindow needs on the handle. SetBitmap copies the bitmap,
 * recolors its pure white pixels, turns the copy into a GDI bitmap selected into a memory DC and
 * hands that to UpdateLayeredWindow at screen point p.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

class PerPixelAlphaForm : Form
{
    public PerPixelAlphaForm() {
        this.FormBorderStyle = FormBorderStyle.None;
    }

    public void SetBitmap(Bitmap bitmap, byte opacity, Point p) {
        Bitmap NewBitmap = new Bitmap(bitmap.Width, bitmap.Height);
        using (Graphics g = Graphics.FromImage(NewBitmap)) {
            g.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
        }
        for (int y = 0; y < NewBitmap.Height; y++)
        {
            for (int x = 0; x < NewBitmap.Width; x++)
            {
                Color c = NewBitmap.GetPixel(x, y);
                // Only exact white (255, 255, 255) matches, whatever its alpha; it becomes a dark
                // color with alpha 200.
                if (c.B == 255 && c.R == 255 && c.G == 255)
                {
                    NewBitmap.SetPixel(x, y, Color.FromArgb(200, 0, 14, 21));
                }
            }
        }

        IntPtr ScreenDc = Win32.GetDC(IntPtr.Zero);
        {
            IntPtr MemDc = Win32.CreateCompatibleDC(ScreenDc);
            {
                IntPtr hBitmap = IntPtr.Zero;
                {
                    IntPtr OldBmp = IntPtr.Zero;
                    try {
                        
                        hBitmap = NewBitmap.GetHbitmap(Color.FromArgb(0x00));
                        OldBmp = Win32.SelectObject(MemDc, hBitmap);
                        Win32.Size size = new Win32.Size(bitmap.Width, bitmap.Height);
                        Win32.Point pointSource = new Win32.Point(0, 0);
                        Win32.Point topPos = new Win32.Point(p.X, p.Y);
                        Win32.BLENDFUNCTION blend = new Win32.BLENDFUNCTION();
                        blend.BlendOp = Win32.AC_SRC_OVER;
                        blend.BlendFlags = 0;
                        // Scales every pixel's alpha on top of per-pixel alpha: opacity 128 leaves
                        // a recolored pixel at about 200 × 128 / 255 ≈ 100.
                        blend.SourceConstantAlpha = opacity;
                        blend.AlphaFormat = Win32.AC_SRC_ALPHA;
                        Win32.UpdateLayeredWindow(this.Handle, ScreenDc, ref topPos, ref size, MemDc, ref pointSource, 0, ref blend, Win32.ULW_ALPHA);
                        } 
                    finally {
                        // The old bitmap is selected back into the memory DC before hBitmap is
                        // deleted, because GDI does not delete an object still selected into a DC;
                        // the copy is disposed last.
                        Win32.ReleaseDC(IntPtr.Zero, ScreenDc);
                        if (hBitmap != IntPtr.Zero) {
                            Win32.SelectObject(MemDc, OldBmp);
                            Win32.DeleteObject(hBitmap);
                        }
                        Win32.DeleteDC(MemDc);
                        NewBitmap.Dispose();
                    }
                }
            }
        }
    }

    protected override CreateParams CreateParams {
        get {

            CreateParams CCP = base.CreateParams;
            CCP.ExStyle |= Win32.WS_EX_LAYERED;
            return CCP; 
        }
    }
}
