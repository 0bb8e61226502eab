/*
 * Holds a call's outcome: a numeric status code, an error message, a string payload and an untyped
 * payload object, with a code of zero read as success.
 */
using System;


namespace DordaVik.Business
{
    public class CallResult
    {
        public int Code { get; set; }
        public string ErrMsg { get; set; }
        public string Data { get; set; }
        public Object PureData { get; set; }

        /// <summary>
        /// This form stores the same string in both Data and PureData.
        /// </summary>
        public CallResult(int code, string errMsg, string data)
        {
            this.Code = code;
            this.ErrMsg = errMsg;
            this.Data = data;
            this.PureData = data;
        }

        public CallResult(int code, string errMsg, string data, Object pure)
        {
            this.Code = code;
            this.ErrMsg = errMsg;
            this.Data = data;
            this.PureData = pure;
        }

        /// <summary>
        /// Any nonzero code, positive or negative, counts as failure.
        /// </summary>
        public bool Success { get { return Code == 0; } }
    }
}
