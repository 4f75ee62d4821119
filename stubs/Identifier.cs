// Stand-in for Tekla Structures' Tekla.Structures.Identifier: the ID of a model object.
namespace Tekla.Structures
{
	public class Identifier
	{
		public int ID { get; set; }

		public Identifier() { }

		public Identifier(int id)
		{
			ID = id;
		}
	}
}
