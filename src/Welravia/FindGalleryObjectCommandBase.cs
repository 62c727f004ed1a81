/*
 * Command class holding a list of GameObjects. Its virtual Serialize emits an empty JSON object
 * and Deserialize ignores its input, so the list is not carried through JSON unless a subclass
 * overrides both.
 */
using System.Collections.Generic; 
using UnityEngine;
using Welravia;
using WelraviaEnums;

namespace Welravia
{
		public class FindGalleryObjectCommandBase : uFrame.MVVM.IJSonSerializable
		{
			private List<GameObject> _ReturnGallerys;
			public List<GameObject> ReturnGallerys
			{
				get
				{
					return _ReturnGallerys;
				}
				set
				{
					_ReturnGallerys = value;
				}
			}

			public virtual string Serialize()
			{
				uFrame.Json.JSONClass mainClass = new uFrame.Json.JSONClass();
				return mainClass.ToString();
			}

			public virtual void Deserialize(string json)
			{
			}
		}
}
