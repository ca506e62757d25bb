/*
 * Declares a message store with unkeyed and keyed Create/GetString pairs and a Clear, plus the
 * two-value TipoLogin enum.
 */
namespace Brivevio.Gestor.Forms
{
    public interface ILastMessage
    {
        void Clear();
        void Create(string texto);
        string GetString();

        void Create(string key, string value);
        string GetString(string key);
    }

    public enum TipoLogin
    {
        Professor,
        Aluno
    }
}
