/*
 * Event data carrying the deleted user; the property starts as null.
 */
using System;

namespace Brivevio.Gestor.Forms
{
	public class DeletaContaEventArgs : EventArgs
	{
		public Usuario UsuarioDeletado { get; set; } = null;
	}
}
