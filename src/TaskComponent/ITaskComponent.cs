using PRIRONOR.Common.AgentParams;

namespace PRIRONOR.Common.AgentInterface.TaskComponent
{
    /// <summary>
    /// Execute, StopTask and progress events are per task, while Start and Stop switch the
    /// component's overall Running state.
    /// </summary>
    public interface ITaskComponent : IBaseComponent
    {
        /// <summary>
        /// 任务ID，由产生任务的IO构件中得到，对于正在运行的构件，该ID是确定的
        /// 对于非运行状态的构件，该ID为空，直到构件开始执行任务为止。
        /// </summary>
        string TaskID { get; }

        /// <summary>
        /// 任务类型，由构件本身申明，主要是反射时进行类型的比较。
        /// </summary>
        int TaskType { get; }

        /// <summary>
        /// 是否正在执行任务的标示
        /// </summary>
        bool RunningTask { get; }

        /// <summary>
        /// 主要是对I/O构件的判定
        /// </summary>
        bool Running { get; }

        /// <summary>
        /// 对任务进行执行，执行的具体过程由业务逻辑规定
        /// 执行过程大约按照如下过程进行：
        /// （1）任务格式转换、如果前一构件与本构件的任务格式不一致请先进行转换
        /// （2）执行一系列任务，可以分为多个子任务，子任务包括具体的业务逻辑和计算流程
        /// （3）执行过程中反复向客户端发送任务状态的信息，包括发送启动信息、发送错误信息等
        /// （4）执行完毕后发送任务完成信息，并把任务交给下一构件
        /// 
        /// 在这个执行过程中，事件可以分为任务相关的事件、运行状态相关的事件
        /// 并通过统一订阅已经结果的中间件聚合器发布中间件Agent
        /// 中间件Agent转为串接到Agent服务端，并通过WCF接口回调该Agent服务的客户端，Agent客户端可能是监控，也可能是记录客户端
        /// </summary>
        /// <param name="e"></param>
        void Execute(CommonAgentIOParams e);

      
        /// <summary>
        /// 启动或停止运行状态
        /// </summary>
        void Start();
        /// <summary>
        /// In AbstractTaskComponent, Stop only clears Running and publishes StopEvent; it does not
        /// end the current task, which is what StopTask is for.
        /// </summary>
        void Stop();

        /// <summary>
        /// 停止当前任务的执行
        /// </summary>
        void StopTask();
    }
}
