/*
 * Defines a fixed set of shared error instances, each pairing an ErrorCode enum value, its integer
 * form and a description text. With both constructors private, only the static presets declared
 * here can exist, so callers pick one rather than create their own.
 */
using System;
using Pelrovio.Lib.SeldeMex.COM_Enums;

namespace Pelrovio.Lib.SeldeMex
{
    public class SeldeMexGlobalError
    {
        public Int32 ErrorCode
        {
            get;
            private set;
        }

        public COM_Enums.ErrorCode ErrorCodeT
        {
            get;
            private set;
        }

        public String ErrorDescription
        {
            get;
            private set;
        }

        private SeldeMexGlobalError()
        {

        }

        private SeldeMexGlobalError(COM_Enums.ErrorCode code, String description)
        {
            // The integer code is the enum value's number, kept beside the enum for callers that
            // need an Int32.
            this.ErrorCode = (Int32)code;
            this.ErrorCodeT = code;
            this.ErrorDescription = description;
        }

        /// <summary>
        /// The no-error preset has an empty description.
        /// </summary>
        public readonly static SeldeMexGlobalError ErrorNone = new SeldeMexGlobalError(COM_Enums.ErrorCode.ErrorNone, String.Empty);
        public readonly static SeldeMexGlobalError ErrorBusy = new SeldeMexGlobalError(COM_Enums.ErrorCode.ErrorBusy, "JÁ EXISTE UM PEDIDO EM CURSO");
        public readonly static SeldeMexGlobalError ErrorException = new SeldeMexGlobalError(COM_Enums.ErrorCode.ErrorException, "EXCEPÇÃO");
        /// <summary>
        /// This preset uses the same ErrorException code as ErrorException, so ErrorCode alone
        /// cannot tell the two apart; only the instance and its description differ.
        /// </summary>
        public readonly static SeldeMexGlobalError ErrorNoResponse = new SeldeMexGlobalError(COM_Enums.ErrorCode.ErrorException, "SEM RESPOSTA");
        public readonly static SeldeMexGlobalError ErrorInvalidRequest = new SeldeMexGlobalError(COM_Enums.ErrorCode.ErrorInvalidRequest, "PEDIDO INVÁLIDO");
        public readonly static SeldeMexGlobalError ErrorExceptionHandlingRequest = new SeldeMexGlobalError(COM_Enums.ErrorCode.ErrorExceptionHandlingRequest, "ERRO A PROCESSAR PEDIDO");
        public readonly static SeldeMexGlobalError ErrorServiceNotImplemented = new SeldeMexGlobalError(COM_Enums.ErrorCode.ErrorServiceNotImplemented, "SERVIÇO NÃO IMPLEMENTADO");
    }
}
