/*
 * Tree node holding a Transform, an int name, two ids and its child nodes; SearchPath flattens a
 * subtree into a list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tree
{
    public  List<Tree> children;
    public Transform value;
    public int name;
    private string posName;

     public int id;
     public string Sid;








    public Tree(Transform s, int NameVal,     string PosID, int ID, string IDS)
    {
        value = s ;
        name = NameVal;
        posName = PosID;
        this.id = ID;
        this.Sid = IDS;
        children = new List<Tree>();
    }
   

    /// <summary>
    /// Returns this node followed by each child's subtree, depth first in child order; a root with
    /// children A (which has child C) and B yields root, A, C, B. Start and Finish are passed down
    /// unchanged.
    /// </summary>
    public List<Tree> SearchPath(Tree Start, Tree Finish)
    {

        List<Tree> d = new List<Tree>();

        d.Add(this);


        foreach (Tree st in children)
        {
            List<Tree> tr=null;
            tr= (st.SearchPath(Start, Finish));
            if (tr!=null)
            {
               d.AddRange(tr);
            }
           
        }
        return d;

    }
}
