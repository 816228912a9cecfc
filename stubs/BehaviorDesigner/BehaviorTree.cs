// Stand-in for the Behavior Designer runtime: the BehaviorTree component, with the project's own
// additions (m_OwnControl, Init) that the game's tasks use.
namespace BehaviorDesigner.Runtime
{
    public class BehaviorTree : Behavior
    {
        /// <summary>The unit the tree drives.</summary>
        public AIControl m_OwnControl;

        /// <summary>Sets the unit the tree drives, and the tree variable "Enemy" to its foe.</summary>
        public void Init(AIControl own, ControlBase enemy)
        {
            m_OwnControl = own;
            Variable("Enemy", typeof(SharedControlBase)).SetValue(enemy);
        }

        /// <summary>The tasks read m_OwnControl, so the tree waits for Init; the player loop's Start may come first.</summary>
        protected override bool CanStart => m_OwnControl != null;
    }
}
