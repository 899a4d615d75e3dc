using UnityEngine;
using UnityEngine.UI;

namespace Allanex.GameSupporter
{
	/// <summary>
	/// Explains locking a beast (the lock gauge sits in it) until its close button is pressed.
	/// </summary>
	public class UIBeastLockTutorialWindow : MonoBehaviour
	{
		public Button Close;

		public bool IsWindowOpen
		{
			get { return gameObject.activeSelf; }
		}

		void Awake()
		{
			Close.onClick.AddListener( () => gameObject.SetActive( false ) );
		}

		public void ShowWindow()
		{
			gameObject.SetActive( true );
		}
	}
}
