using System;
using SQLite;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Brivevio.Gestor.Forms.Interfaces;
using Xamarin.Forms;

namespace Brivevio.Gestor.Forms
{
    public class UsuarioRespository : IDisposable
    {
        SQLiteConnection _conexao;
        public UsuarioRespository()
        {
            var databasePath = DependencyService.Get<IDatabasePath>();
            _conexao = new SQLiteConnection(Path.Combine(databasePath.DiretorioDb, "Brivevio.db3"), true);
        }

        public void Insert(Usuario usuario)
        {
            var existeUsuario = _conexao.Table<Usuario>().Where(s => s.Login.ToLower() == usuario.Login.ToLower() && s.Tipo == usuario.Tipo).FirstOrDefault();
            if (existeUsuario != null)
            {
                existeUsuario.Foto = usuario.Foto;
                existeUsuario.NomeUsuario = usuario.NomeUsuario;
                existeUsuario.Login = usuario.Login;
                existeUsuario.Senha = usuario.Senha;

                _conexao.Update(existeUsuario);
            }
            else
            {
                _conexao.Insert(usuario);
            }

        }

        public void Update(Usuario usuario)
        {
            _conexao.Update(usuario);
        }

        public void Delete(Usuario usuario)
        {
            _conexao.Delete(usuario);
        }

        public ObservableCollection<Usuario> ListarTodos()
        {
            return new ObservableCollection<Usuario>(_conexao.Table<Usuario>().ToList());
        }
       
        public void SetUltimoLogin(Usuario usuarioLogado)
        {
            _conexao.Execute("update usuario set UltimoUsuarioLogado=0");
            _conexao.Execute("update usuario set UltimoUsuarioLogado=1 where Login=?", usuarioLogado.Login);
        }
        public void ResetaLogados()
        {
            _conexao.Execute("update usuario set UltimoUsuarioLogado=0");            
        }

        public void Dispose()
        {
            _conexao?.Close();
            _conexao = null;
        }
    }
}
