// Stand-in for the game engine (UnityEngine): Behaviour, a component that can be enabled and disabled.
namespace UnityEngine
{
    public partial class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { if (m_Enabled == value) return; m_Enabled = value; OnEnabledChanged(); }
        }

        internal virtual void OnEnabledChanged() { }
    }
}
