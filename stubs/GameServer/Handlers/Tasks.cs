// Stand-in for the game's server: tasks (TaskNet's requests). The Task table's rows with no
// postposition are open from the start; a task is finished when its progress reaches its goal
// (param3 for condition 1, param1 otherwise, as TaskCore.getTaskProgress reads it); its award
// (reward "id|count" items joined by '-', and exp) is taken once, and then the rows whose
// postposition names it open (PushNewTaskOpen).
using System.Collections.Generic;
using System.Linq;
using lion.netty4.proto;
using game.module.task;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>A task open to the character: its progress, whether it was read, whether its award was taken.</summary>
    public sealed class TaskRecord
    {
        public int TaskId;
        public int Progress;
        public bool IsRead;
        public bool Awarded;
    }
}

namespace GameServer.Handlers
{
    public static class Tasks
    {
        public static void Register(Server server)
        {
            server.On<C2SListTask>((c, req) => c.InGame ? List(server) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SReadNewTaskMsg>((c, req) => c.InGame ? Read(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SGetAward>((c, req) => c.InGame ? GetAward(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
        }

        /// <summary>The account's tasks, the first rows opened on the first ask.</summary>
        public static List<TaskRecord> Open(Server server)
        {
            List<TaskRecord> tasks = server.Account.Tasks;
            if (tasks.Count == 0)
                foreach (JObject row in server.Tables.Rows("Task").Cast<JObject>().Where(r => After(r).Count == 0))
                    tasks.Add(new TaskRecord { TaskId = (int)row["id"] });
            return tasks;
        }

        static List<int> After(JObject row)
        {
            return ((string)row["postposition"] ?? string.Empty).Split('-').Where(s => int.TryParse(s, out int id) && id != 0).Select(int.Parse).ToList();
        }

        public static int Goal(JObject row)
        {
            return (int)row["condition"] == 1 ? (int)row["param3"] : (int)row["param1"];
        }

        /// <summary>0 unfinished, 1 finished with its award to take, 2 award taken (TaskInfo.is_award).</summary>
        static int State(Server server, TaskRecord task)
        {
            return task.Awarded ? 2 : task.Progress >= Goal(server.Tables.Row("Task", task.TaskId)) ? 1 : 0;
        }

        static TaskInfo Info(Server server, TaskRecord task)
        {
            return new TaskInfo { task_id = task.TaskId, task_pro = task.Progress, is_read = task.IsRead ? 1 : 0, is_award = State(server, task) };
        }

        public static object List(Server server)
        {
            S2CListTask reply = new S2CListTask { curr_time = (int)Stamina.Now() };
            reply.taskInfoList.AddRange(Open(server).Where(t => !t.Awarded).Select(t => Info(server, t)));
            return reply;
        }

        static TaskRecord Find(Server server, int taskId, int taskType)
        {
            TaskRecord task = Open(server).FirstOrDefault(t => t.TaskId == taskId);
            return task != null && server.Tables.Int("Task", taskId, "tasktype", -1) == taskType ? task : null;
        }

        public static object Read(Server server, C2SReadNewTaskMsg req)
        {
            TaskRecord task = Find(server, req.task_id, req.task_type);
            if (task == null)
                return new Failure(RetCode.TASK_REQUEST_PARAM_ERROR);
            task.IsRead = true;
            return new S2CReadNewTaskMsg { task_id = req.task_id, task_type = req.task_type };
        }

        public static object GetAward(Server server, C2SGetAward req)
        {
            TaskRecord task = Find(server, req.task_id, req.task_type);
            if (task == null)
                return new Failure(RetCode.TASK_REQUEST_PARAM_ERROR);
            int state = State(server, task);
            if (state == 2)
                return new Failure(RetCode.TASK_AWARD_GETTED);
            if (state == 0)
                return new Failure(RetCode.TASK_NOT_FINISH);
            task.Awarded = true;
            JObject row = server.Tables.Row("Task", task.TaskId);
            foreach (string entry in ((string)row["reward"] ?? string.Empty).Split('-').Where(s => s.Trim().Length > 0))
            {
                string[] pair = entry.Split('|');
                Heroes.Give(server, int.Parse(pair[0]), int.Parse(pair[1]));
            }
            Account account = server.Account;
            int exp = (int)row["exp"];
            if (exp > 0)
                Guide.GainExp(server, exp);
            // The rows that follow it open: those that name it and whose other postpositions are taken.
            S2CGetAward reply = new S2CGetAward { task_id = req.task_id, task_type = req.task_type };
            PushNewTaskOpen push = new PushNewTaskOpen();
            foreach (JObject next in server.Tables.Rows("Task").Cast<JObject>())
            {
                int id = (int)next["id"];
                List<int> after = After(next);
                if (!after.Contains(task.TaskId) || account.Tasks.Any(t => t.TaskId == id)
                    || !after.All(a => account.Tasks.Any(t => t.TaskId == a && t.Awarded)))
                    continue;
                TaskRecord opened = new TaskRecord { TaskId = id };
                account.Tasks.Add(opened);
                reply.taskInfoList.Add(Info(server, opened));
                push.task_template_id.Add(id);
            }
            if (push.task_template_id.Count > 0)
                server.PushAfterReply(push);
            return reply;
        }
    }
}
