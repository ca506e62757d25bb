using System.Threading.Tasks;
using Brivevio.Gestor.Forms.Interfaces;
using Xamarin.Forms;

namespace Brivevio.Gestor.Forms
{
    public class ContadorMensagemChatUsuario
    {
        private int _quantidadeMensagemPorUsuario;
        private Usuario _usuarioLogado;
        private string _retornoOriginal;

        public ContadorMensagemChatUsuario()
        {
            _usuarioLogado = Helpers.UsuarioLogado;
        }

        public ContadorMensagemChatUsuario(Usuario usuarioLogado)
        {          
            _usuarioLogado = usuarioLogado;
            if(usuarioLogado != null)
            {
                int.TryParse(usuarioLogado.QtdMensagemChat, out _quantidadeMensagemPorUsuario);
                _retornoOriginal = usuarioLogado.QtdMensagemChat;
            }            
        }

        public async Task<string> ObtemQtdeChat()
        {
            if (_usuarioLogado == null) { return "0"; }

            try 
            { 
                string qtde =  await DependencyService.Get<ILoginService>().GetQtdMensagemChatPorUsuario(_usuarioLogado);
                AtualizaBadge(qtde);

                return qtde;
            }
            catch (System.Exception)
            {
                return "0";
            }
        }

        public void AtualizaBadge(string qtdMensagemChatPorUsuario)
        {
            _retornoOriginal = qtdMensagemChatPorUsuario;
            _usuarioLogado.QtdMensagemChat = qtdMensagemChatPorUsuario;

            if (qtdMensagemChatPorUsuario != null && !"NAO_USA".Equals(qtdMensagemChatPorUsuario))
            {
                _quantidadeMensagemPorUsuario = int.Parse(qtdMensagemChatPorUsuario);
            }

            var badge = DependencyService.Get<Badge.Plugin.Abstractions.IBadge>();
            if (badge == null) { return; }
            if (_quantidadeMensagemPorUsuario > 0)
            {
                badge.SetBadge(_quantidadeMensagemPorUsuario);
            }
            else
            {
                badge.ClearBadge();
            }
        }

        public Usuario Usuario { get => _usuarioLogado; }
        public string  RetornoOriginal { get => _retornoOriginal; }
        public int QuantidadeMensagemPorUsuario { get => _quantidadeMensagemPorUsuario; }

        public bool TemRegistro()
        {
            return _quantidadeMensagemPorUsuario > 0;
        }

        public bool Desligado()
        {
            return "NAO_USA".Equals(_retornoOriginal);
        }
    }
}
