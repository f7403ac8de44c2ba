/*
 * Answers questions about an eFseDreState value, such as whether it is batched, transmitted, paid,
 * rejected or canceled, and maps it to coarser categories and short labels. Each answer comes from
 * a fixed switch table of state names. The class has no fields, so every result depends only on
 * the argument. A value that a table does not name, such as an integer cast to the enum or a newly
 * added member, reaches InvalidEnumException rather than a default answer. Two methods reuse other
 * tables: IsScorToControl cross-checks its false answers against IsScorToControlIfNoFseBatch, and
 * PreventManuallyTreatmentToPreserveState returns PreventAcquittalToPreserveState unchanged. The
 * list helpers either return fixed arrays or run a table over Enum.GetValues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selvolia;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Assistant à l'analyse des états des 'eFseDreState'.
    /// </summary>
    public static class eFseDreStateHelper
    {
        /// <summary>
        /// Retourne la liste des états correspondant au prédicat transmis.
        /// </summary>
        public static IEnumerable<eFseDreState> DetermineStates(Func<eFseDreState, bool> _predicate)
        {
            // Enum.GetValues yields every defined member of eFseDreState in order of underlying
            // value. ToArray forces the query here, so the predicate runs once per member during
            // this call and the caller receives a fixed array. Any of this class's tests can be
            // passed as a method group. For example, DetermineStates(IsCanceled) returns the five
            // cancel states, in enum order. The predicate is only invoked inside the lambda, so a
            // null predicate fails with NullReferenceException at ToArray. A predicate that throws
            // for some member, as a table method does for an unlisted value, aborts the whole
            // call.
            return ((IEnumerable)Enum.GetValues(typeof(eFseDreState))).Cast<eFseDreState>().Where(s => _predicate(s)).ToArray();
        }

        /// <summary>
        /// Retourne la description courte d'un état, permettant de le décrire dans le contexte d'une liaison FSE/DRE. Attention,
        /// cette description ne remplace pas la description longue (renvoyée par Tools.GetEnumDescription), de l'état qui est plus précise.
        /// </summary>
        public static string ShortDescription(eFseDreState _state)
        {
            // The labels are display text only and are not unique, so code must not map a label
            // back to a state. The default branch throws instead of returning a fallback text.
            switch (_state)
            {
                case eFseDreState.None: return "";
                case eFseDreState.ToLoadTla: return "à charger TLA";
                case eFseDreState.ToReloadTla: return "à recharger TLA";
                case eFseDreState.Loaded: return "chargée TLA";
                case eFseDreState.UnloadedToCorrect: return "à corriger";
                case eFseDreState.UnloadedInError: return "en erreur";
                case eFseDreState.UnloadedDuplicated: return "en double";
                case eFseDreState.UnloadedNotTranslated: return "non traduite";
                // ToFinalizeSecurisation, ToFinalizeSecurisationTla and ToFinalizeDegraded share
                // this same label, so a list showing labels alone cannot tell these three states
                // apart.
                case eFseDreState.ToFinalizeSecurisation: return "à sécuriser";
                case eFseDreState.ToFinalizeSecurisationTla: return "à sécuriser";
                case eFseDreState.ToFinalizeDegraded: return "à sécuriser";
                case eFseDreState.ToBatch: return "à mettre en lot";
                case eFseDreState.BatchAssigned: return "lot préparé";
                case eFseDreState.BatchedToSecurise: return "dans un lot à sécuriser";
                case eFseDreState.SuspendedByUser: return "suspendue";
                case eFseDreState.BatchedToTransmit: return "dans un lot à émettre";
                case eFseDreState.BatchedToReTransmit: return "dans un lot à réémettre";
                case eFseDreState.BatchedTransmited: return "dans un lot émis";
                case eFseDreState.BatchedWaiting: return "dans un lot émis en attente";
                case eFseDreState.BatchedNegativeArl: return "dans un lot ayant un ARL négatif";
                case eFseDreState.NewBatchedTransmitted: return "dans un lot réémis";
                case eFseDreState.NewBatchedWaiting: return "dans un lot réémis en attente";
                case eFseDreState.Acquitted: return "dans un lot acquitté";
                case eFseDreState.ToManuallyProcess: return "dans un lot à traiter manuellement";
                case eFseDreState.ManuallyProcessed: return "dans un lot traité manuellement";
                case eFseDreState.PaidByUser: return "payée utilisateur";
                case eFseDreState.Paid: return "payée";
                case eFseDreState.Rejected: return "rejetée";
                case eFseDreState.Deferred: return "différée";
                case eFseDreState.RejectedByUser: return "rejet utilisateur";
                case eFseDreState.PaidAndCanceled: return "payée annulée";
                case eFseDreState.RejectedAndCanceled: return "rejetée annulée";
                case eFseDreState.CanceledAndRejected: return "annulée puis rejetée";
                case eFseDreState.CanceledAndPaid: return "annulée puis payée";
                case eFseDreState.Canceled: return "annulée";
                // Any value not named above, such as an integer cast to eFseDreState that matches
                // no case, throws InvalidEnumException instead of producing a label. A state with
                // no entry therefore fails the first time it is displayed.
                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Indique que l'état signifie que la feuille de soins a été incluse dans un lot S@NS avec, qui permet de
        /// la rendre non annulable (indépendamment de son état fiscal).
        /// </summary>
        public static bool IsBatchedNoCancelable(eFseDreState _state)
        {
            // Returns true for exactly eight states, from BatchedToSecurise to Acquitted, and
            // IsBatched returns true for each of them. The other states that IsBatched counts as
            // batched return false here: BatchedNegativeArl, the manual-processing states, and the
            // paid, rejected, deferred and combined cancel states. This test is therefore narrower
            // than IsBatched, and the two cannot be swapped. For example, Acquitted gives true in
            // both methods, while Paid gives false here but true in IsBatched.
            switch (_state)
            {
                #region IsBatchedNoCancelable = NON

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.SuspendedByUser:
                // BatchedNegativeArl is in the false group even though its name says batched. When
                // moving states between groups, keep this method's true set inside IsBatched's
                // true set, which holds for every state listed today.
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                case eFseDreState.RejectedByUser:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                case eFseDreState.Canceled:
                    return false;

                #endregion

                #region IsBatchedNoCancelable = OUI

                // These eight states return true in IsBatched as well.
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                    return true;
                #endregion

                // An unlisted value throws rather than quietly getting false, so a new state must
                // be placed in this table before it is tested here.
                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Indique que l'état signifie que la feuille de soins a été incluse dans un lot S@NS.
        /// </summary>
        public static bool IsBatched(eFseDreState _state)
        {
            // The false group holds None through BatchAssigned in table order, plus
            // SuspendedByUser and plain Canceled. BatchedToSecurise and every state listed after
            // it return true, including the paid, rejected and combined cancel states. Canceled
            // and PaidAndCanceled therefore give different answers: false for Canceled, true for
            // PaidAndCanceled. IsTransmitted returns true for this same set minus
            // BatchedToSecurise, BatchedToTransmit and BatchedToReTransmit, so a batched state is
            // not necessarily transmitted.
            switch (_state)
            {
                #region IsBatched = NON

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.SuspendedByUser:
                // Canceled is the only cancel state in the false group. The four combined states
                // PaidAndCanceled, RejectedAndCanceled, CanceledAndRejected and CanceledAndPaid
                // all return true below.
                case eFseDreState.Canceled:
                    return false;

                #endregion

                #region IsBatched = OUI

                case eFseDreState.BatchedToSecurise:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                case eFseDreState.RejectedByUser:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                    return true;
                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Indique que l'état signifie que la feuille de soins est en attente d'un signal sanitaire.
        /// </summary>
        public static bool IsWaitingRsp(eFseDreState _state)
        {
            // Returns true for five states: BatchedTransmited, BatchedWaiting,
            // NewBatchedTransmitted, NewBatchedWaiting and Acquitted. IsTransmistedAndNotAcquitted
            // uses the same set without Acquitted, so Acquitted gives true here and false there.
            // BatchedToTransmit and BatchedToReTransmit return false, and IsTransmitted also
            // treats them as not transmitted.
            switch (_state)
            {
                #region IsWaitingRsp = NON

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                // BatchedNegativeArl is transmitted according to IsTransmitted but is not waiting
                // here. The same holds for all the manual-processing, paid, rejected, deferred and
                // cancel states.
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                case eFseDreState.RejectedByUser:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                case eFseDreState.Canceled:
                    return false;
                #endregion

                #region IsWaitingRsp = OUI
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                // Acquitted still counts as waiting in this table, which is its one difference
                // from IsTransmistedAndNotAcquitted.
                case eFseDreState.Acquitted:

                    return true;
                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Retourne vrai si l'état de la feuille de soins est susceptible de requérir un contrôle de
        /// l'abscence de lot sanitaire la concernant.
        /// </summary>
        public static bool IsScorToControlIfNoFseBatch(eFseDreState _state)
        {
            // Returns true for None through BatchedToReTransmit in table order, except
            // SuspendedByUser, which IsTransmitted reports as not yet transmitted. IsScorToControl
            // depends on this true set staying inside its own true set. For its three false states
            // it calls this method and throws if the answer is true. Moving RejectedByUser,
            // RejectedAndCanceled or CanceledAndRejected into this group would make
            // IsScorToControl throw for them. For example, BatchedToTransmit gives true here and
            // BatchedTransmited gives false.
            switch (_state)
            {
                #region IsScorToControl = OUI

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                // The three states from BatchedToSecurise to BatchedToReTransmit are batched
                // according to IsBatched but not transmitted according to IsTransmitted, and all
                // three still return true here.
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                    return true;

                #endregion

                #region IsScorToControl = NON
                // SuspendedByUser opens the false group, although IsScorToControl returns true for
                // it. This direction is allowed, because the rule only requires that a true answer
                // here implies a true answer there.
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                case eFseDreState.RejectedByUser:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                // Plain Canceled returns false here but true in IsScorToControl, which fits that
                // rule for the same reason as SuspendedByUser.
                case eFseDreState.Canceled:
                    return false;
                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Retourne vrai si l'état de la feuille de soins est susceptible de requérir un contrôle
        /// par le S@NS (si ce n'est pas le cas, it n'y a rien à faire).
        /// </summary>
        public static bool IsScorToControl(eFseDreState _state)
        {
            // Returns true for every named state except RejectedByUser, RejectedAndCanceled and
            // CanceledAndRejected. Unlike the other tables, this switch has no default branch.
            // Both groups return inside the switch, and a value matched by no case falls out of it
            // to the throw that follows, with the same effect as a default.
            switch (_state)
            {
                #region IsScorToControl = OUI

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                // RejectedByUser, RejectedAndCanceled and CanceledAndRejected are absent from this
                // true group, while the paid and combined paid-and-canceled states are included.
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.CanceledAndPaid:
                case eFseDreState.Canceled:
                    return true;
                #endregion

                #region IsScorToControl = NON
                // For these three states the method consults IsScorToControlIfNoFseBatch before
                // returning false, so that any state needing the no-batch check also needs this
                // check. The current tables answer false for all three, so the
                // InvalidOperationException is reached only if one of the two tables is edited
                // without the other. The message includes the state to show which entry disagrees.
                case eFseDreState.RejectedByUser:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                    // Si c'est non, IsScorToControlIfNoFseBatch doit retourné non en condition suffisante :
                    if (IsScorToControlIfNoFseBatch(_state)) throw new InvalidOperationException(String.Format("Si IsScorToControl retourne false, IsScorToControlIfNoFseBatch doit également retourné false\r\nétat : {0}", _state));
                    return false;
                #endregion

            }
            // Only values that match no case reach this line, since both groups return inside the
            // switch.
            throw new InvalidEnumException<eFseDreState>(_state);
        }

        /// <summary>
        /// Retourne vrai si la feuille de soins est transmise à l'assurance maladie.
        /// </summary>
        public static bool IsTransmitted(eFseDreState _state)
        {
            // Returns true for BatchedTransmited and every state listed after it except plain
            // Canceled. That set covers negative ARL, manual processing, paid, rejected, deferred
            // and the combined cancel states. This table differs from ToTransmissionState for two
            // states. Canceled is false here but maps to Transmitted there. Deferred is true here
            // but maps to ToTransmit there.
            switch (_state)
            {
                #region IsTransmitted = NON

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                // Canceled joins the untransmitted states here, as it also does in IsBatched.
                case eFseDreState.Canceled:
                    return false;
                #endregion

                #region IsTransmitted = OUI

                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                // Deferred counts as transmitted here, even though ToSimpleState and
                // ToTransmissionState both place it with the states still to transmit.
                case eFseDreState.Deferred:
                case eFseDreState.RejectedByUser:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                    return true;

                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Retourne vrai si la feuille de soins est annulée (historiquement ou non).
        /// </summary>
        public static bool IsCanceled(eFseDreState _state)
        {
            // Returns true for the five states whose name contains Canceled: plain Canceled and
            // the four combined paid or rejected states. Every other state, including
            // RejectedByUser and Deferred, returns false. DetermineStates(IsCanceled) yields
            // exactly these five.
            switch (_state)
            {
                #region IsCanceled = NON

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                case eFseDreState.RejectedByUser:
                    return false;

                #endregion

                #region IsCanceled = OUI

                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                // These five states are also all in the true group of
                // PreventAcquittalToPreserveState, where ManuallyProcessed and the paid, rejected
                // and deferred states join them.
                case eFseDreState.Canceled:
                    return true;

                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Retourne vrai si la feuille de soins au vu de son état doit être déclaré à un système S@NS extérieur à Snood.
        /// </summary>
        public static bool IsToInformScor(eFseDreState _state)
        {
            // Only ToManuallyProcess and ManuallyProcessed return true. Both are in the rejected
            // group of IsRejected, in the Transmitted group of ToTransmissionState and in the
            // Rejected group of ToSimpleState. Every other state returns false, including the paid
            // and rejected ones.
            switch (_state)
            {
                #region eScrFseState = vrai

                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                    return true;

                #endregion

                #region eScrFseState = faux

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                case eFseDreState.RejectedByUser:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                case eFseDreState.Canceled:
                    return false;

                #endregion

                // An unlisted value throws here as in the other tables, so a new state is never
                // reported as false by default.
                default: throw new InvalidEnumException<eFseDreState>(_state);
            }

        }

        /// <summary>
        /// Retourne vrai si la feuille de soins est annulée, et que pendant la phase de création de l'OS
        /// la classe gérant les "unknown" va être actif. A noter que le traitement sera valable dans ks
        /// cas de cause qu'un signal sanitaire soit attendu en retour.
        /// </summary>
        public static bool IsUnknownCreatingOsAllowed(eFseDreState _state)
        {
            // Returns true for only two states, ToFinalizeDegraded and Canceled, which fall into
            // different categories elsewhere. ToFinalizeDegraded is one of the three
            // finalize-securing states and maps to NotReadyToTransmit. Canceled maps to
            // Transmitted in ToTransmissionState and to Other in ToSimpleState.
            // ToFinalizeSecurisation and ToFinalizeSecurisationTla return false here, so neither
            // IsToFinalizeSecurisation nor IsCanceled can stand in for this test.
            switch (_state)
            {
                #region IsCanceled = NON

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                case eFseDreState.RejectedByUser:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                    return false;

                #endregion

                #region IsCanceled = OUI

                // Among the three finalize-securing states only ToFinalizeDegraded is here, and
                // among the five cancel states only plain Canceled.
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.Canceled:
                    return true;

                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Retourne vrai si la feuille de soins a été remontée par le S@NS.
        /// </summary>
        public static bool IsRspReceived(eFseDreState _state)
        {
            // Returns true only for Paid, Rejected and Deferred. PaidByUser and RejectedByUser
            // return false here but true in IsRspLikeReceived, and that is the only difference
            // between the two tables. The combined cancel states return false in both.
            switch (_state)
            {
                #region IsCanceled = NON

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidByUser:
                case eFseDreState.RejectedByUser:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                case eFseDreState.Canceled:
                    return false;

                #endregion

                #region IsCanceled = OUI

                // All three states are in the true group of IsRspLikeReceived and of
                // PreventAcquittalToPreserveState.
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                    return true;

                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Retourne vrai si la feuille de soins a été traitée par le S@NS au travers d'un lot.
        /// NOTE: la différence avec 'IsRspReceived' est qu'un ne FSE peut voir son état initial modifié
        /// par un regroupement, contrairement aux ARL/RSP jointes aux lots de FSE.
        /// </summary>
        public static bool IsRspLikeReceived(eFseDreState _state)
        {
            // Extends IsRspReceived's set with PaidByUser and RejectedByUser, so a by-user outcome
            // and its counterpart answer alike. For example, PaidByUser and Paid both give true.
            // ToManuallyProcess and ManuallyProcessed return false here, even though IsRejected
            // counts them as rejected.
            switch (_state)
            {
                #region IsRspLikeReceived = NON

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                case eFseDreState.Canceled:
                    return false;

                #endregion

                #region IsRspLikeReceived = OUI

                // The by-user states come first in this group. They are the two states that
                // separate this table from IsRspReceived.
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                case eFseDreState.RejectedByUser:
                    return true;

                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Indique si la feuille de soins est arrivée à l'état de cette hypostase.
        /// </summary>
        public static bool IsRejected(eFseDreState _state)
        {
            // Delegates to the two-argument overload and discards the by-user flag, so both
            // overloads share one table and always return the same result.
            bool user;
            return IsRejected(_state, out user);
        }

        /// <summary>
        /// Indique si la feuille de soins est arrivée à l'état de cette hypostase.
        /// </summary>
        public static bool IsRejected(eFseDreState _state, out bool _user)
        {
            // Sorts states into three groups and assigns _user on every path that returns, as an
            // out parameter requires. RejectedByUser gives true with _user true.
            // BatchedNegativeArl, ToManuallyProcess, ManuallyProcessed, Rejected and Deferred give
            // true with _user false. All other named states give false with _user false. An
            // unlisted value throws, so the call produces no result.
            switch (_state)
            {
                #region IsRejected = NON

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                case eFseDreState.Canceled:
                    _user = false;
                    return false;

                #endregion

                #region IsRejected = OUI (user)

                // RejectedByUser is the only state that sets _user to true in this method.
                case eFseDreState.RejectedByUser:
                    _user = true;
                    return true;

                #endregion

                #region IsRejected = OUI (not user)

                // This group is broader than IsRejectedActually, which leaves out
                // BatchedNegativeArl and ManuallyProcessed. It is also broader than
                // GetRejectedStates, which leaves out BatchedNegativeArl. Choose the method whose
                // set matches the question. For example, ManuallyProcessed gives true here and
                // appears in GetRejectedStates, but gives false in IsRejectedActually.
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                    _user = false;
                    return true;

                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Retourne les états actuels apparentés "rejetée".
        /// </summary>
        public static IEnumerable<eFseDreState> GetRejectedStates()
        {
            // Builds a new array on each call, so callers share no instance. The five members are
            // IsRejected's true states without BatchedNegativeArl. They are also
            // IsRejectedActually's true states plus ManuallyProcessed.
            return new eFseDreState[] { 
                eFseDreState.RejectedByUser, // Rejetée par l'utilisateur.
                eFseDreState.ManuallyProcessed, // Rejetée manuellement par un agent AMO, ou pour incohérence détectée dans le lot (selon le code retour).
                eFseDreState.ToManuallyProcess, // A traiter manuellement depuis un état incohérent doit arriver en rejet (selon le code retour).
                eFseDreState.Rejected, // Tout ce qui n'est pas payé est rejeté.
                eFseDreState.Deferred, // Différée => on considère que la FSE est rejetée.
            };
        }

        /// <summary>
        /// Indique si l'état de la feuille de soins est réellement "rejetée".
        /// </summary>
        public static bool IsRejectedActually(eFseDreState _state)
        {
            // Returns true only for RejectedByUser, ToManuallyProcess, Rejected and Deferred. Of
            // the states IsRejected counts as rejected, BatchedNegativeArl and ManuallyProcessed
            // fall into the false group here. A true answer here therefore always implies a true
            // answer from IsRejected, but not the reverse.
            switch (_state)
            {
                #region IsRejectedActually = NON
                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                case eFseDreState.Canceled:
                    return false;
                #endregion

                #region IsRejectedActually = OUI (user)

                case eFseDreState.RejectedByUser:
                    return true;

                #endregion

                #region IsRejectedActually = OUI (not user)

                // ToManuallyProcess counts as actually rejected, while ManuallyProcessed, listed
                // in the false group above, does not.
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                    return true;

                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Indique si la feuille de soins est arrivée à l'état de cette hypostase.
        /// </summary>
        public static bool IsPaid(eFseDreState _state)
        {
            // Delegates to the two-argument overload and discards the by-user flag, so both
            // overloads always return the same result.
            bool user;
            return IsPaid(_state, out user);
        }

        /// <summary>
        /// Indique si la feuille de soins est arrivée à l'état de cette hypostase.
        /// </summary>
        public static bool IsPaid(eFseDreState _state, out bool _user)
        {
            // Only Paid and PaidByUser return true, and _user tells them apart. PaidAndCanceled
            // and CanceledAndPaid return false, so neither combined state counts as paid here.
            // ToSimpleState still maps CanceledAndPaid to Transmitted and PaidAndCanceled to
            // Rejected.
            switch (_state)
            {
                #region IsRejected = NON

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                case eFseDreState.RejectedByUser:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                case eFseDreState.Canceled:
                    _user = false;
                    return false;

                #endregion

                #region IsRejected = OUI (not user)

                // Paid gives true with _user false. PaidByUser, below, gives true with _user true.
                case eFseDreState.Paid:
                    _user = false;
                    return true;

                #endregion

                #region IsRejected = OUI (user)

                case eFseDreState.PaidByUser:
                    _user = true;
                    return true;

                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Indique s'il convient d'empêcher tout aquittement tendant à changer cet état.
        /// Remarque: notez que c'est l'inverse de l'indicateur 'ManagedInS@NS' de la feuille de soins.
        /// </summary>
        public static bool PreventAcquittalToPreserveState(eFseDreState _state)
        {
            // Returns true for eleven states: ManuallyProcessed, PaidByUser, Paid, Rejected,
            // Deferred, RejectedByUser and the five states IsCanceled reports. Everything listed
            // up to and including ToManuallyProcess returns false. The two manual-processing
            // states sit on opposite sides, with ToManuallyProcess false and ManuallyProcessed
            // true. PreventManuallyTreatmentToPreserveState returns this same result, so editing
            // this table changes both methods.
            switch (_state)
            {
                #region IsRejected = NON

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.ToManuallyProcess:
                    return false;

                #endregion

                #region IsRejected = OUI
                // Every state in this true group also returns false in IsScorToControlIfNoFseBatch
                // and in IsWaitingRsp.
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                case eFseDreState.RejectedByUser:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                case eFseDreState.Canceled:
                    return true;
                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Si vrai, le service à finaliser sa sécurisation.
        /// </summary>
        public static bool IsToFinalizeSecurisation(eFseDreState _state)
        {
            // Returns true only for ToFinalizeSecurisation, ToFinalizeSecurisationTla and
            // ToFinalizeDegraded. GetToFinalizeSecuringStates returns the same three as a fixed
            // array, so a new finalize-securing state needs an entry in both places.
            // ShortDescription gives the three states the same label.
            switch (_state)
            {
                #region IsRejected = NON
                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                case eFseDreState.RejectedByUser:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                case eFseDreState.Canceled:
                    return false;
                #endregion

                #region IsRejected = OUI
                // These three states all map to NotReadyToTransmit in ToTransmissionState and to
                // ToTransmit in ToSimpleState.
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                    return true;
                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Indique s'il convient d'empêcher tout traitement manuel tendant à changer cet état.
        /// </summary>
        public static bool PreventManuallyTreatmentToPreserveState(eFseDreState _state)
        {
            // Reuses the acquittal table unchanged, so manual treatment and acquittal are blocked
            // for exactly the same states. Different rules for manual treatment need a separate
            // table here. Editing PreventAcquittalToPreserveState would change both answers.
            return PreventAcquittalToPreserveState(_state);
        }

        /// <summary>
        /// Indique si la feuille de soins est transmis au S@NS, et que pour l'instant ce lot/la feuille n'a pas encore été traitée.
        /// </summary>
        public static bool IsTransmistedAndNotAcquitted(eFseDreState _state)
        {
            // Returns true for BatchedTransmited, BatchedWaiting, NewBatchedTransmitted and
            // NewBatchedWaiting. Acquitted returns false here but true in IsWaitingRsp, which is
            // the only difference between the two tables. A true answer here always implies true
            // from IsTransmitted and IsBatched.
            switch (_state)
            {
                #region IsTransmistedAndNotTreated = NON

                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.Acquitted:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                case eFseDreState.Deferred:
                case eFseDreState.RejectedByUser:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                case eFseDreState.Canceled:
                    return false;

                #endregion

                #region IsTransmistedAndNotTreated = OUI

                // These four states map to Transmitted in both ToSimpleState and
                // ToTransmissionState.
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                    return true;
                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Retourne l'état simple associé à un état complexe.
        /// </summary>
        public static eFseDreSimpleState ToSimpleState(eFseDreState _state)
        {
            // Maps each state to one of four simple states, and the grouping does not follow
            // IsTransmitted. Deferred maps to ToTransmit, although IsTransmitted returns true for
            // it. PaidAndCanceled maps to Rejected, while CanceledAndPaid maps to Transmitted.
            // Plain Canceled is the only state mapped to Other. For example, BatchedNegativeArl
            // gives Rejected, Acquitted gives Transmitted and SuspendedByUser gives ToTransmit.
            switch (_state)
            {
                #region Non traitées ou non transmises
                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.SuspendedByUser:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                // Deferred is grouped with the untransmitted states here, and ToTransmissionState
                // also maps it to ToTransmit.
                case eFseDreState.Deferred:
                    return eFseDreSimpleState.ToTransmit;
                #endregion

                #region Transmises
                // The paid states belong to this group. PaidAndCanceled goes to Rejected below,
                // while CanceledAndPaid stays here.
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.CanceledAndPaid:
                    return eFseDreSimpleState.Transmitted;
                #endregion

                #region Rejetées
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.Rejected:
                case eFseDreState.RejectedByUser:
                // PaidAndCanceled falls under Rejected even though IsRejected returns false for
                // it, so Rejected here is wider than that test.
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                    return eFseDreSimpleState.Rejected;
                #endregion

                #region Autres
                // Canceled is the only state that yields Other, which separates it from the four
                // combined cancel states.
                case eFseDreState.Canceled:
                    return eFseDreSimpleState.Other;
                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }

        /// <summary>
        /// Retourne l'état de transmission associé à un état complexe.
        /// </summary>
        public static eFseDreTransmissionState ToTransmissionState(eFseDreState _state)
        {
            // Maps each state to one of three stages. Twelve states are NotReadyToTransmit: None
            // through ToFinalizeDegraded, plus SuspendedByUser. Six are ToTransmit: ToBatch
            // through BatchedToReTransmit, plus Deferred. The remaining named states are
            // Transmitted. Canceled counts as Transmitted here, although IsTransmitted and
            // IsBatched both return false for it. GetStatesByTransmissionState inverts this table,
            // so any change here also changes the lists it returns.
            switch (_state)
            {
                #region Prêtes à être transmise mais pas encore ou jamais transmises.
                case eFseDreState.None:
                case eFseDreState.ToLoadTla:
                case eFseDreState.ToReloadTla:
                case eFseDreState.Loaded:
                case eFseDreState.UnloadedToCorrect:
                case eFseDreState.UnloadedInError:
                case eFseDreState.UnloadedDuplicated:
                case eFseDreState.UnloadedNotTranslated:
                case eFseDreState.ToFinalizeSecurisation:
                case eFseDreState.ToFinalizeSecurisationTla:
                case eFseDreState.ToFinalizeDegraded:
                // SuspendedByUser is not ready here, while ToSimpleState maps it to ToTransmit.
                case eFseDreState.SuspendedByUser:

                    return eFseDreTransmissionState.NotReadyToTransmit;
                #endregion

                #region Prêtes à être transmise
                case eFseDreState.ToBatch:
                case eFseDreState.BatchAssigned:
                case eFseDreState.BatchedToSecurise:
                case eFseDreState.BatchedToTransmit:
                case eFseDreState.BatchedToReTransmit:
                // Deferred returns to the ToTransmit stage even though IsTransmitted reports it as
                // transmitted.
                case eFseDreState.Deferred:
                    return eFseDreTransmissionState.ToTransmit;
                #endregion

                #region Transmises
                case eFseDreState.BatchedTransmited:
                case eFseDreState.BatchedWaiting:
                case eFseDreState.BatchedNegativeArl:
                case eFseDreState.NewBatchedTransmitted:
                case eFseDreState.NewBatchedWaiting:
                case eFseDreState.Acquitted:
                case eFseDreState.ToManuallyProcess:
                case eFseDreState.ManuallyProcessed:
                case eFseDreState.PaidByUser:
                case eFseDreState.Paid:
                case eFseDreState.Rejected:
                case eFseDreState.RejectedByUser:
                case eFseDreState.PaidAndCanceled:
                case eFseDreState.RejectedAndCanceled:
                case eFseDreState.CanceledAndRejected:
                case eFseDreState.CanceledAndPaid:
                // Canceled is the only state in this group that IsTransmitted and IsBatched both
                // report as false.
                case eFseDreState.Canceled:
                    return eFseDreTransmissionState.Transmitted;
                #endregion

                default: throw new InvalidEnumException<eFseDreState>(_state);
            }
        }


        /// <summary>
        /// Retourne tous les états correspondant à un état de transmission.
        /// </summary>
        public static List<eFseDreState> GetStatesByTransmissionState(eFseDreTransmissionState _state)
        {
            // Creates a new list on every call, so callers can add to or remove from it without
            // affecting other callers.
            List<eFseDreState> list = new List<eFseDreState>();
            // Runs ToTransmissionState over every defined member, so the result follows enum order
            // and always agrees with that table. A member that the table does not name makes this
            // method throw for any argument, not only for the matching stage. A stage that no
            // state maps to gives an empty list.
            foreach (eFseDreState state in Enum.GetValues(typeof(eFseDreState)))
                if (ToTransmissionState(state) == _state) list.Add(state);
            return list;
        }

        /// <summary>
        /// Retourne la liste des états correspondant à des feuilles de soins devant être sécurisées.
        /// </summary>
        public static eFseDreState[] GetToFinalizeSecuringStates()
        { 
            // Builds a new array each call with the three states for which
            // IsToFinalizeSecurisation returns true, listing ToFinalizeDegraded first. Callers
            // testing a single state can use IsToFinalizeSecurisation for the same set.
            return new eFseDreState[] { eFseDreState.ToFinalizeDegraded, eFseDreState.ToFinalizeSecurisation, eFseDreState.ToFinalizeSecurisationTla };
        }
    }

}
