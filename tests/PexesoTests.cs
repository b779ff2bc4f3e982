/*
 * Tests of the Pexeso card game rules. Each test deals a fresh board and flattens its rows into
 * one card list. It then flips cards and checks the guessed flags, GuessedCardsCount or the
 * GameCompleted event.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace RadGridViewPexeso.Tests {
    /// <summary>
    /// Drives the rules as MainPage.StartGame and CardPresenter do: a new Pexeso, the rows from
    /// DealCards, cards turned with Flip and turned back with UnFlip.
    /// </summary>
    public class PexesoTests {
        /// <summary>
        /// Flattens row by row, Card1 to Card8, so index 0 is the first row's first cell.
        /// </summary>
        private static List<Card> Cards(List<PexesoRow> rows) {
            return rows.SelectMany(r => new[] { r.Card1, r.Card2, r.Card3, r.Card4, r.Card5, r.Card6, r.Card7, r.Card8 }).ToList();
        }

        [Fact]
        public void DealingLaysFiveRowsOfEightWithEachIdTwiceAndShufflesTheLastCell() {
            var rows = new Pexeso().DealCards();
            var cards = Cards(rows);

            Assert.Equal(5, rows.Count);
            Assert.All(cards.GroupBy(c => c.ID), g => Assert.Equal(2, g.Count()));
            Assert.Equal(Enumerable.Range(0, 20), cards.Select(c => c.ID).Distinct().OrderBy(id => id));
            Assert.DoesNotContain(cards, c => c.IsGuessed);

            // Ten separate deals. The assertion needs at least two different IDs in the
            // bottom-right cell.
            var bottomRightIds = Enumerable.Range(0, 10).Select(i => new Pexeso().DealCards()[4].Card8.ID);
            Assert.True(bottomRightIds.Distinct().Count() > 1);
        }

        [Fact]
        public void TurningMatchesOnlyTwoFaceUpCardsOfOneId() {
            var pexeso = new Pexeso();
            var cards = Cards(pexeso.DealCards());
            var first = cards[0];
            var other = cards.First(c => c.ID != first.ID);
            // Each ID appears exactly twice and first is the earliest card, so Last returns its
            // other copy.
            var twin = cards.Last(c => c.ID == first.ID);

            first.Flip();
            other.Flip();
            Assert.False(first.IsGuessed);
            Assert.False(other.IsGuessed);
            Assert.Equal(0, pexeso.GuessedCardsCount);

            // Both cards go face down, so flipping first alone must not count as a match.
            first.UnFlip();
            other.UnFlip();
            first.Flip();
            Assert.False(first.IsGuessed);

            twin.Flip();
            Assert.True(first.IsGuessed);
            Assert.True(twin.IsGuessed);
            Assert.Equal(2, pexeso.GuessedCardsCount);
        }

        [Fact]
        public void FindingEveryPairCompletesTheGameOnce() {
            var pexeso = new Pexeso();
            var cards = Cards(pexeso.DealCards());
            int completed = 0;
            pexeso.GameCompleted += (sender, e) => completed++;

            // Sorting by ID makes the two copies of each ID flip one after the other. Twenty pairs
            // give 40 guessed cards, and the event fires once.
            foreach (var card in cards.OrderBy(c => c.ID)) {
                card.Flip();
            }

            Assert.Equal(1, completed);
            Assert.Equal(40, pexeso.GuessedCardsCount);
        }
    }
}
