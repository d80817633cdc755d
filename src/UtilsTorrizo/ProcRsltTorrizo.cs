/*
 * Carries an operation outcome code, a message and an untyped tag back to a caller. Factory
 * methods build success or error instances, and fluent doSet methods adjust them, each returning
 * the same instance. Only Result and ErrorMessage are serialized. IsSuccess holds only for
 * all_correct, so a bare instance, whose Result starts at unknown_error, counts as a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

using UtilsTorrizo;

namespace UtilsTorrizo
{
    /// <summary>
    /// Class to return multiple values from a function
    /// </summary>
    public class ProcRsltTorrizo
    {   
        [JsonIgnore]
        public bool IsSuccess => this.Result == enOperationResultTorrizo.all_correct;

        [JsonIgnore]
        public bool IsFailure => !this.IsSuccess;

        [JsonIgnore]
        public object Tag { get; set; }

        [JsonIgnore]
        public object TagHint { get; set; }

        [JsonIgnore]
        public bool IsDoNotContinueSpecialCase => this.IsFailure && this.Result == enOperationResultTorrizo.special_doNotContinue;
        
        public enOperationResultTorrizo Result { get; private set; } = enOperationResultTorrizo.unknown_error;
        public string ErrorMessage { get; set; } = ConstantsTorrizo.Symb.BOSH;

        public ProcRsltTorrizo() { }
        public ProcRsltTorrizo(enOperationResultTorrizo result, string error_message) : this()
        {
            this.doSet_Result(result, error_message);
        }


        public ProcRsltTorrizo doSet_ErrorMessage(string msg)
        {
            this.ErrorMessage = msg;
            return this;
        }

        /// <summary>
        /// A null msg keeps the current ErrorMessage, so the code alone can be changed.
        /// </summary>
        public ProcRsltTorrizo doSet_Result(enOperationResultTorrizo err, string msg = null)
        {
            this.Result = err;
            if (msg != null) this.ErrorMessage = msg;
            return this;
        }

        public ProcRsltTorrizo doSet_Tag(object new_tag)
        {
            this.Tag = new_tag;
            return this;
        }

        public ProcRsltTorrizo doSet_HintOfTag(object new_hint)
        {
            this.TagHint = new_hint;
            return this;
        }

        public ProcRsltTorrizo doAddTo_ErrorMessage(string append_this, string separator = null)
        {
            if (append_this != ConstantsTorrizo.Symb.BOSH)
            {
                if (separator == null) separator = ConstantsTorrizo.Symb.NEWLINE;
                // The separator is added even when ErrorMessage is empty. For example, "a" plus
                // "b" with separator ", " gives "a, b", but an empty message gives ", b".
                this.ErrorMessage += separator + append_this;
            }

            return this;
        }

        public T doGet_Tag<T>()
        {
            if (this.Tag == null && typeof(T).IsClass)
            {
                return default;
            }

            // Unboxing cast: a Tag of another type throws InvalidCastException, and a null Tag
            // with a non-nullable value type T throws as well.
            return (T)this.Tag;
        }

        public static ProcRsltTorrizo fnSuccess()
        {
            return new ProcRsltTorrizo(enOperationResultTorrizo.all_correct, ConstantsTorrizo.Symb.BOSH);
        }

        public static ProcRsltTorrizo fnSuccess(string msg)
        {
            return new ProcRsltTorrizo(enOperationResultTorrizo.all_correct, msg.SafeString());
        }

        public static ProcRsltTorrizo fnDoNotContinue()
        {
            return fnError(enOperationResultTorrizo.special_doNotContinue);
        }

        public static ProcRsltTorrizo fnDoNotContinue(string msg)
        {
            return new ProcRsltTorrizo(enOperationResultTorrizo.special_doNotContinue, msg);
        }
        
        public static ProcRsltTorrizo fnError(enOperationResultTorrizo result)
        {
            return new ProcRsltTorrizo(result, ConstantsTorrizo.Symb.BOSH);
        }

        public static ProcRsltTorrizo fnError(string mandatory_message, params string[] messages)
        {
            List<string> liste = new List<string>();
            if (messages != null)
            {
                liste = new List<string>(messages);
            }
            liste.Insert(0, mandatory_message);

            // Sets only the message, so Result stays unknown_error. fnError("a", "b") joins to "a"
            // + PROBEL + "b", and an explicit null array leaves just the mandatory message.
            return new ProcRsltTorrizo().doSet_ErrorMessage(string.Join(ConstantsTorrizo.Symb.PROBEL, liste));
        }

        public static ProcRsltTorrizo fnError(Exception exc)
        {
            Exception inner = exc.InnerException;

            ProcRsltTorrizo retVal = fnError(exc.Message);
            if (inner != null)
            {
                // Only the first inner exception is read. The message becomes exc.Message, PROBEL,
                // NEWLINE_DOUBLE, PROBEL and then the inner message.
                retVal = fnError(exc.Message, ConstantsTorrizo.Symb.NEWLINE_DOUBLE, inner.Message.SafeString());
            }

            return retVal;
        }



        public static ProcRsltTorrizo fromBackend((bool result_of_op, string msg_explanation, object tag) bundan)
        {
            return fromBackend(bundan.result_of_op, bundan.msg_explanation, bundan.tag);
        }

        public static ProcRsltTorrizo fromBackend((bool result_of_op, string msg_explanation) bundan)
        {
            // The message doubles as the tag, so a non-null message also ends up in Tag.
            return fromBackend(bundan.result_of_op, bundan.msg_explanation, bundan.msg_explanation);
        }

        public static ProcRsltTorrizo fromBackend(bool result, string msg, object tag = null)
        {
            ProcRsltTorrizo retVal = null;

            if (result)
            {
                retVal = fnSuccess();
            }
            else
            {
                retVal = fnError(enOperationResultTorrizo.unknown_error);
            }

            // msg overwrites the message as given, so a null msg leaves ErrorMessage null. Result
            // here is all_correct or unknown_error, never another code.
            retVal.doSet_ErrorMessage(msg);
            if (tag != null)
            {
                retVal.doSet_Tag(tag);
            }

            return retVal;
        }
    }
}
