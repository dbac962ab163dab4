/*
 * Drives POSEMIS_RemoteClient against a new Terminal in each test. The assertions rely on that
 * Terminal starting with a closed period and no transactions. Purchases need an open period first,
 * and the transaction numbers asserted depend on the order of calls within one test. The period
 * test chains open, check, purchase, close, pending listing and erase, and each step reads the
 * state the one before it left.
 */
using Pelrovio.Lib.Payments.POS_SIBS;
using Xunit;

namespace Pelrovio.Tests
{
    /// <summary>
    /// EMIS purchase, Agile verification and period operations through POSEMIS_RemoteClient,
    /// against the terminal service stand-in.
    /// </summary>
    public class EmisTests
    {
        [Fact]
        public void Purchase_WithOptionalAgileSltAndAid()
        {
            using (var terminal = new Terminal())
            {
                var emis = new POSEMIS_RemoteClient(terminal.Uri);
                // Before the period is opened a purchase is refused with the closed-period
                // message, so the open on the next line is a precondition for every later
                // purchase.
                Assert.Equal("PERIODO FECHADO", emis.POSEMIS_Purchase(1m, null, 0, 10).ErrorMessage);
                emis.POSEMIS_OpenAccountingPeriod(10);

                // Without SLT and AID the purchase carries no Agile data, and AgileHash1 comes
                // back as an empty string, not null.
                var plain = emis.POSEMIS_Purchase(8.40m, null, 0, 10);
                Assert.Equal(0, plain.ErrorCode);
                Assert.Equal("87654321", plain.TpaNumber);
                // Numbering starts at 001 because the refused purchase above took no transaction
                // number.
                Assert.Equal("001", plain.TransactionNumber);
                Assert.Equal(string.Empty, plain.AgileHash1);

                // Passing both SLT and AID adds a 64-character Agile hash, and the transaction
                // number advances to 002.
                var agile = emis.POSEMIS_Purchase(8.40m, null, 0, 10, "SLT1", "AID1");
                Assert.Equal("002", agile.TransactionNumber);
                Assert.Equal(64, agile.AgileHash1.Length);
                // An SLT without an AID is refused with a nonzero error code.
                Assert.NotEqual(0, emis.POSEMIS_Purchase(8.40m, null, 0, 10, "SLT1").ErrorCode);
            }
        }

        [Fact]
        public void AgileCardHolderVerification_AnswersThreeHashes()
        {
            using (var terminal = new Terminal())
            {
                var emis = new POSEMIS_RemoteClient(terminal.Uri);

                // A successful verification returns 64-character hashes, and the two NotEqual
                // checks show only that neighbouring hashes differ.
                var verified = emis.POSEMIS_AgileCardHolderVerification("SLT1", "AID1", 10);
                Assert.Equal(0, verified.ErrorCode);
                Assert.Equal(64, verified.Hash1.Length);
                Assert.NotEqual(verified.Hash1, verified.Hash2);
                Assert.NotEqual(verified.Hash2, verified.Hash3);

                // An empty AID is refused, and on refusal the hash fields stay null rather than
                // empty.
                var refused = emis.POSEMIS_AgileCardHolderVerification("SLT1", string.Empty, 10);
                Assert.NotEqual(0, refused.ErrorCode);
                Assert.Null(refused.Hash1);
            }
        }

        [Fact]
        public void PeriodOperations_OpenCheckClosePendingErase()
        {
            using (var terminal = new Terminal())
            {
                var emis = new POSEMIS_RemoteClient(terminal.Uri);

                // Period state is a string here: "1" after opening and "0" after closing.
                var open = emis.POSEMIS_OpenAccountingPeriod(10);
                Assert.Equal(0, open.ErrorCode);
                Assert.Equal("1", open.PeriodState);
                Assert.Equal("1", Assert.IsType<PossibsCheckPeriodStateData>(emis.POSEMIS_CheckPeriodState(10)).PeriodState);

                emis.POSEMIS_Purchase(6m, null, 0, 10);
                // Closing totals the period's purchases: the single purchase of 6 gives
                // TotalMerchantAmount 6 and one commissions entry described as EMIS.
                var close = emis.POSEMIS_CloseAccountingPeriod(10);
                Assert.Equal(6m, close.TotalMerchantAmount);
                Assert.Equal("EMIS", Assert.Single(close.CommissionsStatistics).Description);
                Assert.Equal("0", Assert.IsType<PossibsCheckPeriodStateData>(emis.POSEMIS_CheckPeriodState(10)).PeriodState);

                // The open and the close each leave one pending record, and their FileIds are read
                // here because the erase call takes the ids to remove.
                var pending = emis.POSEMIS_GetPendingAccountingPeriods(10);
                var openFile = Assert.Single(pending.OpenAccountingPeriodsData).FileId;
                var closeFile = Assert.Single(pending.CloseAccountingPeriodsData).FileId;
                Assert.Equal(6m, pending.CloseAccountingPeriodsData[0].TotalMerchantAmount);

                Assert.Equal(0, emis.POSEMIS_ErasePendingAccountingPeriodsData(new System.Collections.Generic.List<string> { openFile, closeFile }, 10).ErrorCode);
                Assert.Empty(emis.POSEMIS_GetPendingAccountingPeriods(10).OpenAccountingPeriodsData);
            }
        }
    }
}
