using I2.Loc;
using UnityEngine;

namespace Talrafen.Minigame
{
    [CreateAssetMenu(
            fileName = "Minigame1x1Data",
            menuName =  "WWW/Minigames/1x1/Minigame1x1Data"
        )]
    public class Minigame1x1Data : ScriptableObject
    {   
        [Tooltip("Question - has to be localization key!")]
        [SerializeField]
        private string questionPhrase = "";
        
        public string QuestionPhrase => new LocalizedString(questionPhrase);

        //Tasks, from which a cerain amount will be randomly selected and shown to the player
        [SerializeField]
        public MathTask[] mathTasks;

        //Of how many tasks should the player have to solve?...
        [SerializeField]
        private int _tasksToSolve = 3;
        
        public int TasksToSolve => _tasksToSolve;

        [System.Serializable]
        public struct MathTask
        {
            public string mathProblem;

            [SerializeField]
            public int[] choices;

            public int rightAnswer;
        }
    }
}
