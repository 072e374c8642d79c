/*
 * Checks that the WCF server contract loads and that task params survive a DataContractSerializer
 * round trip. GetContract reads the contract's attributes, so a broken service or callback
 * declaration fails here.
 */
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using PRIRONOR.Common.AgentParams;
using Xunit;

namespace PRIRONOR.Common.AgentInterface.Tests
{
    public class ContractTests
    {
        [Fact]
        public void ServerContractLoadsAndItsParamsSerialize()
        {
            var contract = ContractDescription.GetContract(typeof(IAgentEventsServer));
            Assert.Equal(SessionMode.Required, contract.SessionMode);
            Assert.Equal(typeof(IAgentEventsCallback), contract.CallbackContractType);

            var sent = new CommonAgentTaskParams
            {
                TaskID = "t-1",
                TaskType = 3,
                TaskStatus = TaskStatusEnum.Error,
                ErrorCode = ErrorCodeEnum.NotImplemented,
                Total = 5,
                Succeed = 4,
                Failed = 1,
            };
            // CommonAgentTaskParams carries no [DataContract], so the serializer writes its public
            // read-write properties; the string, the enum value and the count must come back as
            // sent.
            var serializer = new DataContractSerializer(typeof(CommonAgentTaskParams));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, sent);
                stream.Position = 0;
                var got = (CommonAgentTaskParams)serializer.ReadObject(stream);
                Assert.Equal("t-1", got.TaskID);
                Assert.Equal(ErrorCodeEnum.NotImplemented, got.ErrorCode);
                Assert.Equal(4, got.Succeed);
            }
        }
    }
}
