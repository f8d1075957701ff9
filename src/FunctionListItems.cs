/*
 * Calls Init on every item in m_Items so each row refreshes its price and buttons.
 */
using UnityEngine;

 public class FunctionListItems : MonoBehaviour
 {
     public FunctionListItem [] m_Items;
 
     public void Reset()
     {
         for(int i=0; i < m_Items.Length; ++i)
         {
             m_Items[i].Init();
         }
     }
 }
