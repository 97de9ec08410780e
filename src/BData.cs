/// <summary>
/// Value holder built one of three ways, from grid indices, float coordinates or an int matrix;
/// fields the chosen constructor skips stay zero or null.
/// </summary>
public class BData {
	private int iIndex;
	private int jIndex;
	private float x;
	private float y;
	private int[,] matrix;

	public BData(int imatrix, int jmatrix){
		iIndex = imatrix;
		jIndex = jmatrix;
	}
	public BData(float x, float y){
		this.x = x;
		this.y = y;
	}
	public BData(int[,] matrix){
		this.matrix = matrix;
	}
	public int getI(){
		return iIndex;
	}
	public int getJ(){
		return jIndex;
	}
	public float getX(){
		return x;
	}
	public float getY(){
		return y;
	}
	public int[,] getMatrix(){
		return matrix;
	}
}
