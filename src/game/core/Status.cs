using System.Collections.Generic;

namespace game.core
{
    /// <summary>
    /// Base of the game's states (PartBase): actions of type T bound to handlers, run by DoAction;
    /// one bound update, run by UpdateBehaviour each frame; and the parameters a state is entered
    /// with (Goto, SetParams), which each state reads itself.
    /// </summary>
    public class Status<T>
    {
        private Dictionary<T, Callback> _actions = new Dictionary<T, Callback>();
        private Callback _update;

        /// <summary>
        /// DoAction(action) then runs the handler; binding an action again replaces its handler.
        /// </summary>
        public void Bind(T action, Callback handler)
        {
            _actions[action] = handler;
        }

        /// <summary>
        /// The handler runs each frame in place of the one bound before; null stops it.
        /// </summary>
        public void BindUpdate(Callback handler)
        {
            _update = handler;
        }

        protected void UpdateBehaviour()
        {
            if (_update != null)
            {
                _update();
            }
        }

        /// <summary>
        /// Runs the handler bound to the action; other objects and unbound actions do nothing.
        /// </summary>
        public virtual void DoAction(object actionObj)
        {
            if (!(actionObj is T)) return;
            Callback handler;
            if (_actions.TryGetValue((T)actionObj, out handler) && handler != null)
            {
                handler();
            }
        }

        public virtual void Goto(params int[] args)
        {
        }

        public virtual void SetParams(params object[] args)
        {
        }

        /// <summary>
        /// Stops the bound update.
        /// </summary>
        public virtual void ClearUp()
        {
            _update = null;
        }
    }
}
