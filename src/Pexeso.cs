/*
 * Game model. It builds a 40-card deck holding IDs 0 to 19 twice, shuffles it, and deals it into
 * five rows of eight. Face-up cards are kept in FlippedCards. When a flip puts both cards of an ID
 * face up, both are marked guessed. After 40 guessed cards, GameCompleted is raised.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace RadGridViewPexeso {
    public class Pexeso {
        internal List<Card> shuffledDeck;

        /// <summary>
        /// This counts cards, not pairs, so each matched pair adds 2.
        /// </summary>
        public int GuessedCardsCount = 0;

        internal ObservableCollection<Card> FlippedCards = new ObservableCollection<Card>();

        public Pexeso() {
            this.CardRows = DealCards();
        }

        public event EventHandler GameCompleted;

        public void OnGameCompleted() {
            if(this.GameCompleted != null) {
                this.GameCompleted(this, new EventArgs());
            }
        }

        public void MarkCardAsGuessed(Card card) {
            card.IsGuessed = true;
            this.GuessedCardsCount++;

            // 20 pairs times 2 gives 40, the whole deck.
            if(GuessedCardsCount >= 20 * 2)
                OnGameCompleted();
        }

        public List<PexesoRow> DealCards() {
            List<PexesoRow> rows = new List<PexesoRow>();

            this.shuffledDeck = ShuffleDeck();

            // Five rows of eight draw all 40 cards, emptying shuffledDeck.
            for(int i = 0; i < 5; i++) {
                PexesoRow row = new PexesoRow();
                row.Card1 = DrawCard();
                row.Card2 = DrawCard();
                row.Card3 = DrawCard();
                row.Card4 = DrawCard();
                row.Card5 = DrawCard();
                row.Card6 = DrawCard();
                row.Card7 = DrawCard();
                row.Card8 = DrawCard();
                rows.Add(row);
            }

            return rows;
        }

        /// <summary>
        /// Draws from the front of shuffledDeck and removes that card, so each card is dealt once.
        /// </summary>
        private Card DrawCard() {
            var card = shuffledDeck.First();
            shuffledDeck.RemoveAt(0);
            return card;
        }

        private List<Card> ShuffleDeck() {
            List<Card> shuffledDeck = GetNewDeck();
            Random rand = new Random();

            // Each of the 512 passes moves one randomly chosen card to the front of the list.
            for(int index = 0; index < 512; index++) {
                int randomIndex = rand.Next(shuffledDeck.Count);
                Card c = shuffledDeck[randomIndex];
                shuffledDeck.RemoveAt(randomIndex);
                shuffledDeck.Insert(0, c);
            }

            return shuffledDeck;
        }

        private List<Card> GetNewDeck() {
            var deck = new List<Card>();
            deck.AddRange(Enumerable.Range(0, 20).Select(c => new Card(c, this)));
            deck.AddRange(Enumerable.Range(0, 20).Select(c => new Card(c, this)));
            return deck;
        }

        public List<PexesoRow> CardRows { get; set; }

        internal void FlipCard(Card card) {
            this.FlippedCards.Add(card);
            // A count above one means this card's pair is already face up. Guessed cards are never
            // unflipped, so they stay in this list.
            if(this.FlippedCards.Where(c => c.ID == card.ID).Count() > 1) {
                foreach(var guessedCard in this.FlippedCards) {
                    if(guessedCard.ID == card.ID)
                        MarkCardAsGuessed(guessedCard);
                }
            }
        }

        internal void UnFlipCard(Card card) {
            this.FlippedCards.Remove(card);
        }
    }
}
