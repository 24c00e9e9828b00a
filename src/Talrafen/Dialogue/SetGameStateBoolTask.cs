/*
 * Writes a bool to a GameStateBool through the static GameStateBool.Set and then ends with success
 * at once, while info builds the task's summary text.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Talrafen.GameState;

namespace Talrafen.Dialogue
{
    [Category("GameState")]
    [Description("Set a GameState boolean variable")]
    public class SetGameStateBoolTask : ActionTask
    {
        [RequiredField]
        public BBParameter<GameStateBool> target;
        [RequiredField]
        public BBParameter<bool> value;

        protected override void OnExecute()
        {
            GameStateBool.Set(target.value, value.value);
            EndAction(true);
        }

        protected override string info
        {
            get
            {
                // isNoneOrNull stops target.value.name from being read when no asset is assigned.
                if (!target.isNoneOrNull)
                    return $"Set {target.value.name} to {value}";
                return $"Set <Missing> to {value}";
            }
        }
    }
}
