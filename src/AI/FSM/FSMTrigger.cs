/*
 * The base constructor calls Init, so each subclass has its triggerID set as soon as it is
 * created.
 */
namespace AI.FSM
{
    //切换条件父类
    public abstract class FSMTrigger
    {
        public TriggerID triggerID { get; set; }
        public FSMTrigger()
        {
            Init();
        }
        //初始化
        public abstract void Init();
        //返回真或假的方法
        public abstract bool HandleTrigger(BaseFSM fsm);
    }
}
