public class TutScene : BaseScene {

	public enum EnterType
	{
		NormalTut,
		FirstGameDropModel,
		FirstGamePopModel
	}

	/// <summary>
	/// Set by HomeScene before it opens the tutorial.
	/// </summary>
	public static EnterType enterType;

	/// <summary>
	/// A first game goes on to play in its mode; the plain tutorial goes back home.
	/// </summary>
	public void OnFinishButton()
	{
		if (enterType == EnterType.NormalTut)
		{
			Game.LoadScene(Scene.HomeScene);
			return;
		}

		Game.model = enterType == EnterType.FirstGameDropModel ? Game.Model.Drop : Game.Model.Pop;
		Game.LoadScene(Scene.PlayScene);
	}
}
