/*
 * Enemies add to the static va and wan; Update turns these into gold text (va times 8) and score
 * text (wan times 10), and LuuVang adds both to totals kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
public class Kiemvang : MonoBehaviour
{
    public int vang;
    public static int va;
    public GameObject score;
    public GameObject diem;
    public static int wan;
    public int Truynaa;
    int GoldH;
    int BountyH;
    private void Start()
    {
        // Static fields outlive a scene reload, so they are zeroed here for each new run.
        va = 0;
        wan = 0;
        GoldH = PlayerPrefs.GetInt("golddd");
        BountyH = PlayerPrefs.GetInt("wantedd");
    }
    void Update()
    {
        vang = va;
        score.GetComponent<Text>().text = " " + (vang*8) + " K";

        Truynaa = wan;
        diem.GetComponent<Text>().text = "Score: " + (Truynaa * 10) ;
    }
    public void LuuVang()
    {
        // With a vang of 5, 40 is added to the stored "golddd" total.
        GoldH += (vang * 8);
        PlayerPrefs.SetInt("golddd", GoldH);
        BountyH += (Truynaa * 10);
        PlayerPrefs.SetInt("wantedd", BountyH);
    }
}
