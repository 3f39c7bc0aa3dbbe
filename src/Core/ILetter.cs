namespace Core {

    public interface ILetter {
    }
}
