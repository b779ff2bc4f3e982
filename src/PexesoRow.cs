/*
 * One grid row of eight cards. Pexeso.DealCards fills Card1 through Card8, five rows per game.
 */
namespace RadGridViewPexeso {
    public class PexesoRow {
        public Card Card1 { get; set; }
        public Card Card2 { get; set; }
        public Card Card3 { get; set; }
        public Card Card4 { get; set; }
        public Card Card5 { get; set; }
        public Card Card6 { get; set; }
        public Card Card7 { get; set; }
        public Card Card8 { get; set; }
    }
}
