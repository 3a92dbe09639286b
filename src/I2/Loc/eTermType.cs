/*
 * Kinds of content a localization term can hold, from text to objects.
 */
namespace I2.Loc
{
	public enum eTermType
	{
		Text,
		Font,
		Texture,
		AudioClip,
		GameObject,
		Sprite,
		Object
	}
}
