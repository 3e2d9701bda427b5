namespace BrideRia
{
	public class Dialog : MonoBehaviour
	{
		public void Close()
		{
			DestroyGameObject();
		}

		/// <summary>
		/// The plain dialog just closes; subclasses do their work first.
		/// </summary>
		public virtual void OnButtonConfirm()
		{
			Close();
		}
	}
}
