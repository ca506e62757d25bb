/*
 * Holds one menu entry: a title, icon bytes, a target page type and a user.
 */
using System;

using Brivevio.Gestor.Forms;
namespace Gestor
{
   public class MasterPageItem
   {
      public string Title { get; set; }
      public byte[] IconSource { get; set; }
      public Type TargetType { get; set; }
 
      public Usuario UsuariosLogado  { get; set; }

   }
}
