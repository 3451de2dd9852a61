/*
 * Field-only records: a weeble's recipe lists items, each naming a weebit with centre coordinates
 * and rotation.
 */
using System.Windows.Media.Media3D;
using System.ComponentModel;

namespace WidgeNet2.Infrastructure
{
	public class WeebleItem
	{
		public int ID;
		public string WeebitName;
		public float CenterX;
		public float CenterY;
		public bool IsRotated;
	}

	public class WeebleData
	{
		public string Name;
		public string Description;
		public WeebleItem[] Recipe;
	}
}
