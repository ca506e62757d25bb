// Stand-in for the school's server: the card as a file. The PDF is one page with the card's lines;
// the PNG is the card's QR code (its validation address), drawn with ZXing.Net.
using System.IO.Compression;
using System.Text;
using ZXing;
using ZXing.Common;

namespace Brivevio.Gestor.Server;

public static class Documentos
{
    public static byte[] Pdf(IEnumerable<string> linhas)
    {
        var texto = new StringBuilder("BT /F1 14 Tf 50 780 Td 18 TL\n");
        foreach (var linha in linhas)
            texto.Append('(').Append(linha.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
        texto.Append("ET");
        var objetos = new[]
        {
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
            $"<< /Length {Encoding.Latin1.GetByteCount(texto.ToString())} >>\nstream\n{texto}\nendstream",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
        };
        var pdf = new StringBuilder("%PDF-1.4\n");
        var posicoes = new List<int>();
        for (var i = 0; i < objetos.Length; i++)
        {
            posicoes.Add(Encoding.Latin1.GetByteCount(pdf.ToString()));
            pdf.Append($"{i + 1} 0 obj\n{objetos[i]}\nendobj\n");
        }
        var xref = Encoding.Latin1.GetByteCount(pdf.ToString());
        pdf.Append($"xref\n0 {objetos.Length + 1}\n0000000000 65535 f \n");
        foreach (var posicao in posicoes)
            pdf.Append($"{posicao:D10} 00000 n \n");
        pdf.Append($"trailer\n<< /Size {objetos.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.Latin1.GetBytes(pdf.ToString());
    }

    public static byte[] PngQrCode(string conteudo, int tamanho = 250)
    {
        var matriz = new MultiFormatWriter().encode(conteudo, BarcodeFormat.QR_CODE, tamanho, tamanho);
        var linhas = new MemoryStream();
        using (var zlib = new ZLibStream(linhas, CompressionLevel.Optimal, leaveOpen: true))
            for (var y = 0; y < matriz.Height; y++)
            {
                zlib.WriteByte(0);
                for (var x = 0; x < matriz.Width; x++)
                    zlib.WriteByte(matriz[x, y] ? (byte)0 : (byte)255);
            }
        var png = new MemoryStream();
        png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
        var cabecalho = new byte[13];
        EscreveInt(cabecalho, 0, matriz.Width);
        EscreveInt(cabecalho, 4, matriz.Height);
        cabecalho[8] = 8; // 8 bits per pixel, grayscale
        Bloco(png, "IHDR", cabecalho);
        Bloco(png, "IDAT", linhas.ToArray());
        Bloco(png, "IEND", Array.Empty<byte>());
        return png.ToArray();
    }

    static void Bloco(Stream png, string tipo, byte[] dados)
    {
        var tamanho = new byte[4];
        EscreveInt(tamanho, 0, dados.Length);
        png.Write(tamanho);
        var corpo = Encoding.ASCII.GetBytes(tipo).Concat(dados).ToArray();
        png.Write(corpo);
        var crc = new byte[4];
        EscreveInt(crc, 0, (int)Crc32(corpo));
        png.Write(crc);
    }

    static void EscreveInt(byte[] destino, int inicio, int valor)
    {
        destino[inicio] = (byte)(valor >> 24);
        destino[inicio + 1] = (byte)(valor >> 16);
        destino[inicio + 2] = (byte)(valor >> 8);
        destino[inicio + 3] = (byte)valor;
    }

    static uint Crc32(byte[] dados)
    {
        var crc = 0xFFFFFFFFu;
        foreach (var b in dados)
        {
            crc ^= b;
            for (var k = 0; k < 8; k++)
                crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
        }
        return ~crc;
    }
}
