/*
 * Callback signature that receives the string id of a generated element.
 */
using System;

namespace REX.ContentGenerator.Converters
{
    public delegate void ElementGenerated(String id);
}
