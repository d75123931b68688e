/*
 * State contract that StateManager drives: Enter with an argument, UpdateState each frame, then
 * Exit.
 */
using UnityEngine;

namespace CyraRix
{
	public abstract class BaseGameState : MonoBehaviour
	{
		public abstract void Enter(object val);

		public abstract void UpdateState(float deltaTime);

		public abstract void Exit();
	}
}
