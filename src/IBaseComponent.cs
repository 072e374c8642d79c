namespace PRIRONOR.Common.AgentInterface
{
    public interface IBaseComponent
    {
        bool Used { get; }

        string ComponentID { get; }


        string ComponentName { get; }

        string ConfigFile { get; }

        /// <summary>
        /// 每个构件都需要实现自己的构造函数。但是由于ConfigFile只有在Init之后才可用
        /// 一些计算可能需要依赖于ConfigFile，这些计算需要放在Init函数里
        /// </summary>
        /// <param name="file"></param>
        void Init(string file);
    }

    /// <summary>
    /// 所有构件的事件记录依赖于一个事件的聚合，事件均向这个聚合事件发布，但是不同的构件还是保留了自己的事件。
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// T is unconstrained, so any type can be requested; callers here call Publish(sender,
        /// params) on the result.
        /// </summary>
        T GetEvent<T>();
    }

    /// <summary>
    /// The common type of the events that EventAggregator keeps.
    /// </summary>
    public interface IBaseEvent
    {
    }
}
