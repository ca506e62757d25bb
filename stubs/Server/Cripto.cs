// Stand-in for the school's server: the server's side of the app's encodings. Logins carry the user
// and password as AES-128-ECB (PKCS7, base64) and the password's SHA-1 in hex; the pick-up QR code and
// headers carry base64(JSON {iv, value, mac}) with AES-256-CBC and an HMAC-SHA256 over iv + value.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace Brivevio.Gestor.Server;

public static class Cripto
{
    const string ChaveLogin = "REPLACE_ME_16CHR";
    const string ChaveQrCode = "REPLACE_ME_WITH_32_CHAR_SECRET__";

    public static string Sha1(string texto) =>
        Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(texto))).ToLowerInvariant();

    public static string AbreLogin(string base64)
    {
        using var aes = Aes.Create();
        aes.Key = Encoding.UTF8.GetBytes(ChaveLogin);
        return Encoding.UTF8.GetString(aes.DecryptEcb(Convert.FromBase64String(base64), PaddingMode.PKCS7));
    }

    /// <summary>Opens a pick-up value; null when it is not well formed or its mac does not match.</summary>
    public static string AbreQrCode(string texto)
    {
        try
        {
            var campos = JsonSerializer.Deserialize<Dictionary<string, string>>(Convert.FromBase64String(texto));
            if (!CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(Mac(campos["iv"] + campos["value"])), Encoding.ASCII.GetBytes(campos["mac"])))
                return null;
            using var aes = Aes.Create();
            aes.Key = Encoding.UTF8.GetBytes(ChaveQrCode);
            var claro = aes.DecryptCbc(Convert.FromBase64String(campos["value"]), Convert.FromBase64String(campos["iv"]), PaddingMode.PKCS7);
            return Encoding.UTF8.GetString(claro);
        }
        catch (Exception e) when (e is FormatException or JsonException or CryptographicException or KeyNotFoundException or ArgumentNullException)
        {
            return null;
        }
    }

    public static string FechaQrCode(string texto)
    {
        using var aes = Aes.Create();
        aes.Key = Encoding.UTF8.GetBytes(ChaveQrCode);
        aes.GenerateIV();
        var iv = Convert.ToBase64String(aes.IV);
        var valor = Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(texto), aes.IV, PaddingMode.PKCS7));
        var json = JsonSerializer.Serialize(new Dictionary<string, string> { ["iv"] = iv, ["value"] = valor, ["mac"] = Mac(iv + valor) });
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
    }

    static string Mac(string dados) =>
        Convert.ToHexString(HMACSHA256.HashData(Encoding.UTF8.GetBytes(ChaveQrCode), Encoding.UTF8.GetBytes(dados))).ToLowerInvariant();
}
