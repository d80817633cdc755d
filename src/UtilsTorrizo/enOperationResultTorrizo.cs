/*
 * Operation result codes stored as long, grouped from 1, 101 and 801, so OperationFailed is 804.
 */
namespace UtilsTorrizo;

public enum enOperationResultTorrizo : long
{
    all_correct = 1,
    unknown_error,

    special_doNotContinue = 101,
    special_forceRestart,

    not_found = 801,

    UserCanceledOperation,
    ErrIsAlreadyDone,
    OperationFailed
}
