/*
 * Once Run is called, animates a UI Text counting from startNumber to endNumber over about
 * duration seconds, using format. Each frame adds a share of the range in proportion to the time
 * elapsed. Once the value passes endNumber, the text shows endNumber exactly and OnFinished fires.
 */
using UnityEngine;

namespace BrideRia
{
	public class NumberRolling : MonoBehaviour
	{
		public int startNumber;
		public int endNumber;
		public float duration = 1.0f;
		public string format = "{0}";

		public System.Action OnFinished;

		float _currentNumber;
		UnityEngine.UI.Text _text;

		bool _running;
		float _lastTime;
		
		public override void OnAwake ()
		{
			_text = GetComponent<UnityEngine.UI.Text>();
		}

		public void Run()
		{
			_currentNumber = startNumber;
			_lastTime = Time.time;
			_running = true;
			Debug.LogFormat("Run from {0} to {1} in {2}", startNumber, endNumber, duration);
		}
		
		public override void OnUpdate ()
		{
			if(!_running)
				return;

			if(endNumber > startNumber && _currentNumber > endNumber || 
				endNumber < startNumber && _currentNumber < endNumber || endNumber == startNumber)
			{
				FinishRun();
				return;
			}

			// For example, counting from 0 to 100 over 1 second, a 0.02-second frame adds 2.
			var delta = (Time.time - _lastTime) / duration * (endNumber - startNumber);
			_lastTime = Time.time;
			
			_currentNumber += delta;
			_text.text = string.Format(format, (int)_currentNumber);
		}

		void FinishRun()
		{
			_text.text = string.Format(format, endNumber);
			_running = false;
			if(OnFinished != null)
				OnFinished();
		}
	}
}
