using PRIRONOR.Common.AgentInterface;

namespace PRIRONOR.Common.AgentInterface.IOComponent
{
    //IO构件的接口定义，实际上从这个构件接收信息并没有任何的业务规约，包括输入以及输出的数据形式。
    public interface IIOComponent : IBaseComponent
    {
        /// <summary>
        /// I/O类型的判定对于其它的构件来说非常重要，因为输入一个输出都可以进行串接和转换
        /// 各类构件一定要知道前面是一个怎么样的构件，而这种构件的类型需要构件本身进行申明。
        /// 
        /// </summary>
        string IOType { get; }

        /// <summary>
        /// IO构件只运行服务端，不运行客户端
        /// </summary>
        bool Running { get; }


        /// <summary>
        /// 发布事件，表明本IO构件开始启动
        /// </summary>
        void Start();

        /// <summary>
        /// 发布事件，表明本IO构件停止运行
        /// </summary>
        void Stop();
    }
}
