/*
 * Test harness: each button press clones the combo prefab and shows the next count, cycling 0
 * through 10. After passing 10, i becomes 11 and resets to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboTest : MonoBehaviour {

    public GameObject goCombo;
    public GameObject flyScore;
    int i;

    void Start () {
        
	}
	
	void Update () {
		
	}

    public void OnButton()
    {
        var go = Instantiate(this.goCombo);
        go.SetActive(true);
        var com = go.GetComponent<Combo>();
        com.ShowCombo(i++);
        if (i > 10)
        {
            i = 0;
        }
    }
}
