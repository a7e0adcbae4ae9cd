namespace epi
{
	/// <summary>
	/// A pet's product ability as the server sends it (PetData.serverPetDefaultAbillity).
	/// </summary>
	public class PetAbillity
	{
		public string product;
		public string productValue;
	}
}
