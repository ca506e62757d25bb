/*
 * Supplies the shared code's database folder by resolving the Personal special folder on first
 * read.
 */
using System;
using Brivevio.Gestor.Forms.Interfaces;

namespace Brivevio.Gestor.Droid
{
    public class DataBasePath_Implementation: IDatabasePath
    {
		private string _diretorioDb;
		public string DiretorioDb
		{
			get
			{
				// A null or empty cached value makes the folder be resolved again and cached.
				if (string.IsNullOrEmpty(_diretorioDb))
				{
					_diretorioDb = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
				}
				return _diretorioDb;
			}
		}
	}
}
