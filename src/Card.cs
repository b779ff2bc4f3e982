/*
 * One card of a pair. Its Flip and UnFlip report to the owning Pexeso, which tracks which cards
 * are face up.
 */
namespace RadGridViewPexeso {
    public class Card {
        Pexeso Pexeso;

        public Card(int id, Pexeso pexeso) {
            this.ID = id;
            this.IsGuessed = false;
            this.Pexeso = pexeso;
        }

        public bool IsGuessed {
            get;
            set;
        }

        public int ID {
            get;
            set;
        }

        public string ImageURL {
            get {
                // The ID picks the image file, so ID 7 gives the relative name "7.png".
                return string.Format("{0}.png", this.ID);
            }
        }

        public void Flip() {
            this.Pexeso.FlipCard(this);
        }

        public void UnFlip() {
            this.Pexeso.UnFlipCard(this);
        }
    }
}
