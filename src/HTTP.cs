using UnityEngine;

public class HTTP
{
}
