/*
 * Card for active tasks, counted from the Active value under System\State\Tasks.
 */
namespace ThrottleLock.Info
{
    public class Tasks : CountNotification
    {
        public Tasks(Form1 parent)
            : base(parent, "InfoLayerTasks.png", "System\\State\\Tasks", "Active", "Tasks", "active task", "active tasks")
        {
        }
    }
}
