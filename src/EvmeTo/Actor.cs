using UnityEngine;
using System.Collections.Generic;

namespace EvmeTo
{
    /// <summary>
    /// Runs its actions side by side on its own transform, each frame, until each is done.
    /// </summary>
    public class Actor : MonoBehaviour
    {
        private List<Action> actions = new List<Action>();

        public void addAction(Action action)
        {
            actions.Add(action);
        }

        public void ClearActions()
        {
            actions.Clear();
        }

        void Update()
        {
            foreach (Action action in actions.ToArray())
            {
                if (action.act(Time.deltaTime, transform))
                {
                    actions.Remove(action);
                }
            }
        }
    }
}
