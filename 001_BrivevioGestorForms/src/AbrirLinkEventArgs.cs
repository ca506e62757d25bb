using System;
namespace Brivevio.Gestor.Forms
{
    public class AbrirLinkEventArgs : EventArgs
    {
        public string UrlAbrir { get; set; }
    }
}
