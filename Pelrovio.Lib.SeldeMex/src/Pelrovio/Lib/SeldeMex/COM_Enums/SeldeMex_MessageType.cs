using System;
using System.Runtime.InteropServices;

namespace Pelrovio.Lib.SeldeMex.COM_Enums
{
    [Guid("F5AF35D8-3D10-4871-BCF2-4143A71B0362")]
    [ComVisibleAttribute(true)]
    public enum SeldeMex_MessageType
    {
        /// <summary>
        /// None is zero so an unset message type is distinguishable from a real one; the remaining
        /// members follow by implicit numbering from 1.
        /// </summary>
        None = 0,
        /// <summary>
        /// mensagem para pedir internamente um pedido de serviço de cartões.
        /// </summary>
        ServiceRequest = 1,
        /// <summary>
        /// resposta de um ServiceRequest
        /// </summary>
        ServiceResponse,
        /// <summary>
        /// Pedido do terminal para o device
        /// </summary>
        DeviceRequest,
        /// <summary>
        /// Pedido do device de volta para o terminal
        /// </summary>
        DeviceResponse,
        /// <summary>
        /// Pedido de serviço de sistema de pagamento
        /// </summary>
        CardServiceRequest,
        /// <summary>
        /// Resposta do pedido de serviço de sistema de pagamento
        /// </summary>
        CardServideResponse
    }
}
