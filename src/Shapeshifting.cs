/*
 * Shows one shape of the player by activating the object at the chosen Shapes value's index and
 * deactivating every other, while a static instance lets other code switch it.
 */
using UnityEngine;

public class Shapeshifting : MonoBehaviour
{
    public static Shapeshifting instance;

    public enum Shapes { Player, Cat }

    [SerializeField]
    private GameObject[] shapeObjects; // One per Shapes value, in the same order

    private void Awake()
    {
        instance = this;
    }

    public void ChangeShape(Shapes _shape)
    {
        for (int i = 0; i < shapeObjects.Length; i++)
        {
            shapeObjects[i].SetActive(i == (int)_shape);
        }
    }
}
