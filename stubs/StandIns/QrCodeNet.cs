// Replacement for the QrCodeNet library (Gma.QrCodeNet.Encoding), which no registry here serves.
// Only what the program calls: the encoding is handed on to QRCoder; the renderer draws the
// module matrix into a picture.
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QRCoder;

namespace Gma.QrCodeNet.Encoding
{
    public enum ErrorCorrectionLevel { L, M, Q, H }

    /// <summary>
    /// Dark (true) and light modules, without a quiet zone.
    /// </summary>
    public class BitMatrix
    {
        private readonly bool[,] _modules;
        public BitMatrix(int width) { _modules = new bool[width, width]; }
        public int Width { get { return _modules.GetLength(0); } }
        public bool this[int x, int y] { get { return _modules[x, y]; } set { _modules[x, y] = value; } }
    }

    public class QrCode
    {
        public BitMatrix Matrix { get; internal set; }
    }

    public class QrEncoder
    {
        private readonly ErrorCorrectionLevel _level;
        public QrEncoder(ErrorCorrectionLevel level) { _level = level; }

        public bool TryEncode(string content, out QrCode qrCode)
        {
            qrCode = new QrCode();
            try
            {
                using (QRCodeGenerator generator = new QRCodeGenerator())
                using (QRCodeData data = generator.CreateQrCode(content, (QRCodeGenerator.ECCLevel)(int)_level))
                {
                    // QRCoder's matrix carries a quiet zone of 4 modules on each side.
                    int width = data.ModuleMatrix.Count - 8;
                    BitMatrix matrix = new BitMatrix(width);
                    for (int y = 0; y < width; y++)
                    {
                        BitArray row = data.ModuleMatrix[y + 4];
                        for (int x = 0; x < width; x++) matrix[x, y] = row[x + 4];
                    }
                    qrCode.Matrix = matrix;
                }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}

namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    public enum QuietZoneModules { Zero = 0, Two = 2, Four = 4 }

    public class FixedModuleSize
    {
        public FixedModuleSize(int moduleSize, QuietZoneModules quietZone)
        {
            ModuleSize = moduleSize;
            QuietZone = (int)quietZone;
        }
        public int ModuleSize { get; private set; }
        public int QuietZone { get; private set; }
    }

    public class GraphicsRenderer
    {
        private readonly FixedModuleSize _size;
        public GraphicsRenderer(FixedModuleSize size) { _size = size; }

        /// <summary>
        /// Writes the code as a picture; dpi gives the horizontal and vertical resolution.
        /// </summary>
        public void WriteToStream(BitMatrix matrix, ImageFormat format, Stream stream, Point dpi)
        {
            int side = (matrix.Width + 2 * _size.QuietZone) * _size.ModuleSize;
            using (Bitmap bitmap = new Bitmap(side, side))
            {
                bitmap.SetResolution(dpi.X, dpi.Y);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    for (int y = 0; y < matrix.Width; y++)
                        for (int x = 0; x < matrix.Width; x++)
                            if (matrix[x, y])
                                g.FillRectangle(Brushes.Black, (x + _size.QuietZone) * _size.ModuleSize,
                                    (y + _size.QuietZone) * _size.ModuleSize, _size.ModuleSize, _size.ModuleSize);
                }
                bitmap.Save(stream, format);
            }
        }
    }
}
