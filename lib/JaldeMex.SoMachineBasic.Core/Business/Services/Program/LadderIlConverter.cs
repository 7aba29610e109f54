/*
 * Translates rungs both ways between a grid of ladder elements and instruction-list lines, through
 * a small boolean tree (Expr) that both directions share. Ladder to IL first merges the right
 * edges of cells joined by vertical links with a union-find. It then builds each node's expression
 * by recursion over the elements that end there, and writes function block sections before output
 * sequences. IL to ladder parses the lines into the same trees and lays each tree onto a
 * LadderGrid, padding with horizontal links and joining parallel branches with vertical links.
 * ToIl writes blocks by column and before any output, which is the only order ToLadder accepts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// Converts a rung between its ladder elements and its instruction list. The ladder is read as
    /// power flow: every element leads from the right edge of the column before it to the right edge
    /// of its last column, vertical links join right edges of one column, and a coil takes the
    /// expression that reaches its left side. Each output is written as a LD sequence with AND, OR and
    /// parentheses, followed by its stores. An element conducts only when it is joined on both sides
    /// (an output on its left side).
    /// </summary>
    public static class LadderIlConverter
    {
        #region Ladder to IL

        /// <summary>
        /// Writes the instruction list of the ladder elements of a rung; the elements it writes are
        /// added to <paramref name="written"/> when given.
        /// </summary>
        public static List<string> ToIl(IEnumerable<LadderEntity> elements, ICollection<LadderEntity> written = null)
        {
            // Callers that don't need the written set still get a list to add to, so the code
            // below never checks for null.
            written = written ?? new List<LadderEntity>();
            var list = elements.ToList();
            // Union-find parent map over right-edge nodes, keyed by the (row, column) of the cell
            // whose right edge is meant; a key missing from the map is its own root.
            var nodes = new Dictionary<Tuple<int, int>, Tuple<int, int>>();
            Func<int, int, Tuple<int, int>> find = null;
            find = (r, c) =>
            {
                // Column -1 is the left rail: every row maps to the single key (-1, -1), so all
                // elements in the first column share one left node.
                var key = Tuple.Create(c < 0 ? -1 : r, c);
                Tuple<int, int> parent;
                // A root, or a node seen for the first time, is registered as its own parent;
                // otherwise the root is found recursively and stored on the key to shorten later
                // lookups.
                if (!nodes.TryGetValue(key, out parent) || parent.Equals(key))
                {
                    nodes[key] = key;
                    return key;
                }

                var root = find(parent.Item1, parent.Item2);
                nodes[key] = root;
                return root;
            };

            // A vertical link below an element merges the node at its right edge with the node of
            // the same column one row down. For example, a contact at (0, 2) with Down set merges
            // (0, 2) and (1, 2), so parallel branches ending there feed one node.
            foreach (var e in list.Where(e => (e.Connections & Connections.Down) != 0))
            {
                var upper = find(e.Row, e.Column + e.Width - 1);
                var lower = find(e.Row + 1, e.Column + e.Width - 1);
                if (!upper.Equals(lower))
                {
                    // Both are roots here, so pointing the lower root at the upper one merges the
                    // two sets.
                    nodes[lower] = upper;
                }
            }

            // Edges are the elements that conduct from their left node to their right node: not
            // placeholders, vertical links or outputs, and joined on both the left and the right.
            var edges = list.Where(e => !IsConnector(e) && !IsOutput(e.ElementType) && (e.Connections & Connections.Horizontal) == Connections.Horizontal).ToList();
            // Expression per node, kept so a node reached by several paths is built once.
            var memo = new Dictionary<Tuple<int, int>, Expr>();
            Func<Tuple<int, int>, HashSet<Tuple<int, int>>, Expr> exprOf = null;
            exprOf = (node, visiting) =>
            {
                // The left rail always carries power.
                if (node.Item2 < 0)
                {
                    return Expr.True;
                }

                Expr cached;
                if (memo.TryGetValue(node, out cached))
                {
                    return cached;
                }

                // A node already on the current path means a loop of links; that path contributes
                // nothing instead of recursing forever.
                if (!visiting.Add(node))
                {
                    return Expr.False;
                }

                // Every edge ending at this node is a term, and edges sharing a left node are
                // grouped so their literals are ORed and then ANDed once with that node's
                // expression. A function block is grouped under the rail key, so its Q literal is
                // not ANDed with what feeds the block. Example: A at (0,0) gives node (0,0) = A; B
                // at (0,1) and C at (1,1), with left and right edges joined, both start after node
                // (0,0), so node (0,1) = A AND (B OR C).
                var terms = edges.Where(e => find(e.Row, e.Column + e.Width - 1).Equals(node))
                    .GroupBy(e => IsBlock(e) ? Tuple.Create(-1, -1) : find(e.Row, e.Column - 1))
                    .Select(g => Expr.And(exprOf(g.Key, visiting), Expr.Or(g.Select(e => Literal(e).From(e)).ToList())))
                    .ToList();
                // Leaving the path before storing the result lets sibling branches reach this node
                // again without being treated as a loop.
                visiting.Remove(node);
                // No incoming edge means no power reaches the node.
                var result = terms.Count == 0 ? Expr.False : Expr.Or(terms);
                memo[node] = result;
                return result;
            };

            var il = new List<string>();
            // Blocks are written first, from the left column to the right and top to bottom, each
            // as a BLK … END_BLK section whose IN line follows the sequence that feeds it.
            foreach (var block in edges.Where(IsBlock).OrderBy(e => e.Column).ThenBy(e => e.Row))
            {
                il.Add("BLK " + block.Address);
                // A block counts as written even when nothing feeds it; it then gets a section
                // with no IN.
                written.Add(block);
                var input = exprOf(find(block.Row, block.Column - 1), new HashSet<Tuple<int, int>>());
                if (input.Kind != ExprKind.False)
                {
                    EmitFirst(input, il);
                    // The contacts feeding the input are recorded; links carry no source and are
                    // not recorded.
                    input.AddSources(written);
                    il.Add("IN");
                }

                il.Add("END_BLK");
            }

            // Only outputs joined on their left can be reached, and ordering by row then column
            // fixes the order of the store lines.
            var outputs = list.Where(e => IsOutput(e.ElementType) && (e.Connections & Connections.Left) != 0).OrderBy(e => e.Row).ThenBy(e => e.Column).ToList();
            // Outputs whose left edges share one node, as parallel coils joined by a vertical
            // link, share one LD sequence followed by one store line per output, e.g. LD A, ST X,
            // ST Y.
            foreach (var group in outputs.GroupBy(e => find(e.Row, e.Column - 1)))
            {
                var expr = exprOf(group.Key, new HashSet<Tuple<int, int>>());
                // An output that no power can reach is left out and stays off the written list,
                // which is how Unwritten finds it.
                if (expr.Kind == ExprKind.False)
                {
                    continue;
                }

                EmitFirst(expr, il);
                expr.AddSources(written);
                foreach (var output in group)
                {
                    il.Add(OutputLine(output));
                    written.Add(output);
                }
            }

            return il;
        }

        /// <summary>
        /// Gets the elements of a rung (links aside) that its instruction list does not write: those not
        /// joined in a flow from the left rail to an output, or to a function block's input.
        /// </summary>
        public static List<LadderEntity> Unwritten(IEnumerable<LadderEntity> elements)
        {
            // ToIl runs here only for the set of elements it records; its lines are discarded.
            var list = elements.ToList();
            var written = new HashSet<LadderEntity>();
            ToIl(list, written);
            // Horizontal links are excluded because their literal is the shared True constant,
            // which never takes a source and so is never recorded.
            return list.Where(e => !written.Contains(e) && !IsConnector(e) && e.ElementType != ProgramElementTypes.HorizontalLink
                && e.ElementType != ProgramElementTypes.HorizontalLinkGroup).ToList();
        }

        /// <summary>
        /// Names an element for a message: its operand and its cell (row and column from 1).
        /// </summary>
        public static string Describe(LadderEntity e)
        {
            // Example: address %M3 at Row 0, Column 4 reads "%M3 at row 1, column 5"; an element
            // with an empty address reads "The element at row 1, column 5".
            return string.Format(CultureInfo.InvariantCulture, "{0} at row {1}, column {2}",
                string.IsNullOrEmpty(e.Address) ? "The element" : e.Address, e.Row + 1, e.Column + 1);
        }

        /// <summary>
        /// Tells whether an element is a function block: its input is written in a BLK section, and
        /// its output (Q) starts a new expression.
        /// </summary>
        private static bool IsBlock(LadderEntity e)
        {
            // Any kind declared from Timer to SendRecvSMS in ProgramElementTypes counts as a
            // block.
            return e.ElementType >= ProgramElementTypes.Timer && e.ElementType <= ProgramElementTypes.SendRecvSMS;
        }

        private static bool IsConnector(LadderEntity e)
        {
            // None cells are grid placeholders, and vertical links only join right edges; neither
            // conducts power along a row.
            return e.ElementType == ProgramElementTypes.None || e.ElementType == ProgramElementTypes.VerticalLink;
        }

        /// <summary>
        /// Tells whether a kind of element ends a rung (coils, jumps, calls, operation blocks and the end of a transition).
        /// </summary>
        public static bool IsOutput(ProgramElementTypes type)
        {
            switch (type)
            {
                case ProgramElementTypes.Coil:
                case ProgramElementTypes.NegatedCoil:
                case ProgramElementTypes.SetCoil:
                case ProgramElementTypes.ResetCoil:
                case ProgramElementTypes.SetStepCoil:
                case ProgramElementTypes.ResetStepCoil:
                case ProgramElementTypes.Jump:
                case ProgramElementTypes.CallSubroutine:
                case ProgramElementTypes.OperationBlock:
                case ProgramElementTypes.EndTransition:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Maps a conducting element to the literal it contributes: links pass power unchanged,
        /// contact kinds set the N, R or F modifier, comparison blocks keep their text in brackets,
        /// and a function block contributes its Q output.
        /// </summary>
        private static Expr Literal(LadderEntity e)
        {
            switch (e.ElementType)
            {
                case ProgramElementTypes.HorizontalLink:
                case ProgramElementTypes.HorizontalLinkGroup:
                    return Expr.True;
                case ProgramElementTypes.NormallyClosedContact:
                case ProgramElementTypes.ParallelNormallyClosedContact:
                    return Expr.Lit("N", e.Address);
                case ProgramElementTypes.RisingEdgeContact:
                case ProgramElementTypes.ParallelRisingEdgeContact:
                    return Expr.Lit("R", e.Address);
                case ProgramElementTypes.FallingEdgeContact:
                case ProgramElementTypes.ParallelFallingEdgeContact:
                    return Expr.Lit("F", e.Address);
                case ProgramElementTypes.ComparisonBlock:
                    // Brackets are trimmed and then added again, so an address stored with or
                    // without them gives one bracketed operand.
                    return Expr.Lit(string.Empty, "[" + e.Address.Trim('[', ']') + "]");
                default:
                    if (IsBlock(e))
                    {
                        return Expr.Lit(string.Empty, e.Address + ".Q");
                    }

                    return Expr.Lit(string.Empty, e.Address);
            }
        }

        /// <summary>
        /// Store line for an output; a plain coil falls to ST.
        /// </summary>
        private static string OutputLine(LadderEntity e)
        {
            switch (e.ElementType)
            {
                case ProgramElementTypes.NegatedCoil:
                    return "STN " + e.Address;
                case ProgramElementTypes.SetCoil:
                case ProgramElementTypes.SetStepCoil:
                    return "S " + e.Address;
                case ProgramElementTypes.ResetCoil:
                case ProgramElementTypes.ResetStepCoil:
                    return "R " + e.Address;
                case ProgramElementTypes.Jump:
                    return "JMPC " + e.Address;
                case ProgramElementTypes.CallSubroutine:
                    return "CALC " + e.Address;
                case ProgramElementTypes.OperationBlock:
                    // An operation block is written as its bracketed text alone, with no operator.
                    return "[" + e.Address.Trim('[', ']') + "]";
                case ProgramElementTypes.EndTransition:
                    return "ENDT";
                default:
                    return "ST " + e.Address;
            }
        }

        /// <summary>
        /// Writes an expression as the head of a sequence: its first item is loaded and the rest
        /// are combined into the accumulator. For example, And(A, Or(B, C)) gives LD A, AND( B, OR
        /// C, ).
        /// </summary>
        private static void EmitFirst(Expr expr, List<string> il)
        {
            switch (expr.Kind)
            {
                case ExprKind.True:
                    il.Add("LD TRUE");
                    break;
                case ExprKind.Lit:
                    il.Add("LD" + expr.Modifier + " " + expr.Operand);
                    break;
                // Only And and Or reach here: callers skip False, and the factories keep True and
                // False out of composite items.
                default:
                    EmitFirst(expr.Items[0], il);
                    foreach (var item in expr.Items.Skip(1))
                    {
                        Emit(expr.Kind == ExprKind.And ? "AND" : "OR", item, il);
                    }

                    break;
            }
        }

        /// <summary>
        /// Writes one item after the head with AND or OR; a composite item is wrapped in
        /// parentheses, and its own items are combined by its own kind.
        /// </summary>
        private static void Emit(string op, Expr item, List<string> il)
        {
            if (item.Kind == ExprKind.Lit)
            {
                il.Add(op + item.Modifier + " " + item.Operand);
                return;
            }

            var first = item.Items[0];
            // A plain literal goes on the opening line, e.g. AND( B; one with a modifier needs its
            // own LDN, LDR or LDF line inside the parenthesis.
            if (first.Kind == ExprKind.Lit && first.Modifier.Length == 0)
            {
                il.Add(op + "( " + first.Operand);
            }
            else
            {
                il.Add(op + "(");
                EmitFirst(first, il);
            }

            foreach (var inner in item.Items.Skip(1))
            {
                Emit(item.Kind == ExprKind.And ? "AND" : "OR", inner, il);
            }

            il.Add(")");
        }

        #endregion

        #region IL to ladder

        /// <summary>
        /// Draws the ladder elements of an instruction list, or returns null when the list has no
        /// ladder form (an unknown or misplaced instruction, or a rung wider than the columns).
        /// </summary>
        /// <param name="lines">The lines of the instruction list.</param>
        /// <param name="columnCount">The number of columns of the ladder.</param>
        public static List<LadderEntity> ToLadder(IEnumerable<string> lines, int columnCount)
        {
            // Blank lines are dropped; any label or parse error rejects the whole list.
            var parsed = lines.Select(IlLine.Parse).Where(l => l.Operator.Length > 0 || l.Operand.Length > 0 || l.Label != null).ToList();
            if (parsed.Any(l => l.Error != null || l.Label != null))
            {
                return null;
            }

            // row is the top row of the current group of rows and height its height so far; block
            // and end hold the last function block placed and the column after it, while its Q may
            // still be continued.
            var grid = new LadderGrid();
            var row = 0;
            var height = 0;
            string block = null;
            var end = 0;
            // place lays out an expression and returns the column after it. When a block was just
            // placed and the expression starts with that block's Q, the Q is dropped and the rest
            // continues on the same row to the right of the block. Otherwise a new group starts at
            // column 0, below everything drawn so far.
            Func<Expr, int> place = expr =>
            {
                var first = expr.Kind == ExprKind.And ? expr.Items[0] : expr;
                var column = end;
                if (block != null && first.Kind == ExprKind.Lit && first.Modifier.Length == 0 && string.Equals(first.Operand, block + ".Q", StringComparison.OrdinalIgnoreCase))
                {
                    // Example: after BLK %TM0 ending at column 3, LD %TM0.Q followed by AND A
                    // leaves A, placed at column 3; LD %TM0.Q alone leaves True, which draws
                    // nothing.
                    expr = expr.Kind == ExprKind.And ? expr.Items.Skip(1).Aggregate(Expr.True, Expr.And) : Expr.True;
                }
                else
                {
                    row += height;
                    height = 0;
                    column = 0;
                }

                // Only the expression right after a block may continue it.
                block = null;
                height = Math.Max(height, Layout(expr, row, column, grid));
                return column + Width(expr);
            };
            var index = 0;
            while (index < parsed.Count)
            {
                if (parsed[index].Operator == "BLK")
                {
                    // The kind comes from a FunctionBlock built with this address; a None kind
                    // rejects the list below.
                    var address = parsed[index++].Operand.Trim();
                    var type = new FunctionBlock { Address = address }.ProgramElementType;
                    Expr input = null;
                    // A section with END_BLK right after BLK is a block with nothing feeding it.
                    if (index < parsed.Count && parsed[index].Operator != "END_BLK")
                    {
                        input = ReadExpression(parsed, ref index);
                        if (input == null || index >= parsed.Count || parsed[index++].Operator != "IN")
                        {
                            return null;
                        }
                    }

                    if (type == ProgramElementTypes.None || index >= parsed.Count || parsed[index++].Operator != "END_BLK")
                    {
                        return null;
                    }

                    // A block without input is drawn one column to the right of where its input
                    // would end, leaving an empty cell before it, so ToIl reads it back as unfed;
                    // after LD TRUE it touches the rail instead.
                    var column = place(input ?? Expr.True) + (input == null ? 1 : 0);
                    // Blocks must come before every output and arrive in non-decreasing column
                    // order.
                    if (grid.Elements.Any(e => IsOutput(e.ElementType) || (IsBlock(e) && e.Column > column)))
                    {
                        return null;
                    }

                    var added = grid.Add(type, row, column, address);
                    // At least one column is kept free to the right of the drawing for an output.
                    if (grid.Width > columnCount - 1)
                    {
                        return null;
                    }

                    height = Math.Max(height, added.Height);
                    block = address;
                    end = column + added.Width;
                    continue;
                }

                // Any other section is an LD sequence followed by one or more store lines.
                var expr = ReadExpression(parsed, ref index);
                var outputs = new List<IlLine>();
                while (index < parsed.Count && OutputType(parsed[index]) != ProgramElementTypes.None)
                {
                    outputs.Add(parsed[index++]);
                }

                if (expr == null || outputs.Count == 0)
                {
                    return null;
                }

                var start = place(expr);
                // last is the first column of the widest output, and every output is right-aligned
                // to the last column. Example: 11 columns with outputs of width 1 and 2 give last
                // = 9; the wide one sits at column 9, the narrow one at column 10 behind a link at
                // column 9.
                var last = columnCount - outputs.Max(o => SizeOf(OutputType(o)));
                if (grid.Width > last)
                {
                    return null;
                }

                // Horizontal links carry the expression's row from its end to the outputs.
                for (var column = start; column < last; column++)
                {
                    grid.Add(ProgramElementTypes.HorizontalLink, row, column, string.Empty);
                }

                for (var i = 0; i < outputs.Count; i++)
                {
                    for (var column = last; column < columnCount - SizeOf(OutputType(outputs[i])); column++)
                    {
                        grid.Add(ProgramElementTypes.HorizontalLink, row + i, column, string.Empty);
                    }

                    grid.Add(OutputType(outputs[i]), row + i, columnCount - SizeOf(OutputType(outputs[i])), outputs[i].Operand.Trim('[', ']'));
                    if (i > 0)
                    {
                        // Each further output row is joined to the row above at the right edge of
                        // column last - 1, so all outputs share the expression's node, which ToIl
                        // turns back into one LD sequence with several stores.
                        grid.Join(row + i - 1, last - 1);
                    }
                }

                // Output rows count toward the group's height, so the next group starts below
                // them.
                height = Math.Max(height, outputs.Count);
            }

            return grid.Elements;
        }

        /// <summary>
        /// Maps a store line to the output it draws; None marks a line that is not a store and ends
        /// the run of outputs. S and R on a %X operand become step coils, and a line with no
        /// operator is an operation block only when its operand holds :=.
        /// </summary>
        private static ProgramElementTypes OutputType(IlLine line)
        {
            switch (line.Operator)
            {
                case "ST":
                    return ProgramElementTypes.Coil;
                case "STN":
                    return ProgramElementTypes.NegatedCoil;
                case "S":
                    return line.Operand.StartsWith("%X", StringComparison.OrdinalIgnoreCase) ? ProgramElementTypes.SetStepCoil : ProgramElementTypes.SetCoil;
                case "R":
                    return line.Operand.StartsWith("%X", StringComparison.OrdinalIgnoreCase) ? ProgramElementTypes.ResetStepCoil : ProgramElementTypes.ResetCoil;
                case "JMPC":
                    return ProgramElementTypes.Jump;
                case "CALC":
                    return ProgramElementTypes.CallSubroutine;
                case "ENDT":
                    return ProgramElementTypes.EndTransition;
                case "":
                    return line.Operand.Contains(":=") ? ProgramElementTypes.OperationBlock : ProgramElementTypes.None;
                default:
                    return ProgramElementTypes.None;
            }
        }

        /// <summary>
        /// Reads an LD line and what follows; the part of the operator after LD is the literal's
        /// modifier, and there is no expression without an LD line.
        /// </summary>
        private static Expr ReadExpression(List<IlLine> lines, ref int index)
        {
            if (index >= lines.Count || !lines[index].Operator.StartsWith("LD"))
            {
                return null;
            }

            var current = ReadLiteral(lines[index].Operator.Substring(2), lines[index].Operand);
            index++;
            return ReadTail(current, lines, ref index, false);
        }

        /// <summary>
        /// Folds AND and OR lines into the accumulator from left to right, as the IL evaluates
        /// them, so LD A, OR B, AND C gives (A OR B) AND C. Outside parentheses the first other
        /// line ends the expression and is left for the caller; inside one, any other line or
        /// running out of lines makes the expression invalid.
        /// </summary>
        private static Expr ReadTail(Expr current, List<IlLine> lines, ref int index, bool inParenthesis)
        {
            while (index < lines.Count)
            {
                var line = lines[index];
                if (line.Operator == ")")
                {
                    // A closing parenthesis with none open is invalid.
                    if (!inParenthesis)
                    {
                        return null;
                    }

                    index++;
                    return current;
                }

                var isAnd = line.Operator.StartsWith("AND");
                if (!isAnd && !line.Operator.StartsWith("OR"))
                {
                    return inParenthesis ? null : current;
                }

                var rest = line.Operator.Substring(isAnd ? 3 : 2);
                Expr item;
                index++;
                // An opened parenthesis takes its first operand from the same line, as ToIl writes
                // it, or from an LD line right after it, which may carry a modifier.
                if (rest == "(")
                {
                    Expr first;
                    if (line.Operand.Length > 0)
                    {
                        first = ReadLiteral(string.Empty, line.Operand);
                    }
                    else if (index < lines.Count && lines[index].Operator.StartsWith("LD"))
                    {
                        first = ReadLiteral(lines[index].Operator.Substring(2), lines[index].Operand);
                        index++;
                    }
                    else
                    {
                        return null;
                    }

                    item = ReadTail(first, lines, ref index, true);
                }
                else if (rest.Length <= 1 && "NRF".Contains(rest))
                {
                    item = ReadLiteral(rest, line.Operand);
                }
                else
                {
                    return null;
                }

                if (item == null)
                {
                    return null;
                }

                current = isAnd ? Expr.And(current, item) : Expr.Or(new List<Expr> { current, item });
            }

            // When lines run out, a whole expression is complete but an open parenthesis is not.
            return inParenthesis ? null : current;
        }

        private static Expr ReadLiteral(string modifier, string operand)
        {
            // TRUE in any letter case, with no modifier, is the constant rather than an operand.
            return operand.Trim().ToUpperInvariant() == "TRUE" && modifier.Length == 0 ? Expr.True : Expr.Lit(modifier, operand.Trim());
        }

        /// <summary>
        /// Only the width of the kind's size is used.
        /// </summary>
        private static int SizeOf(ProgramElementTypes type)
        {
            int width, height;
            LadderElementFactory.GetSize(type, out width, out height);
            return width;
        }

        /// <summary>
        /// Columns an expression takes: series parts add up, parallel branches take the widest, and
        /// the constant takes none.
        /// </summary>
        private static int Width(Expr expr)
        {
            switch (expr.Kind)
            {
                case ExprKind.Lit:
                    return SizeOf(ContactType(expr));
                case ExprKind.And:
                    return expr.Items.Sum(Width);
                case ExprKind.Or:
                    return expr.Items.Max(Width);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Places an expression with its top left cell at a row and column; returns its height.
        /// </summary>
        private static int Layout(Expr expr, int row, int column, LadderGrid grid)
        {
            switch (expr.Kind)
            {
                case ExprKind.Lit:
                    grid.Add(ContactType(expr), row, column, expr.Operand.StartsWith("[") ? expr.Operand.Trim('[', ']') : expr.Operand);
                    return 1;
                case ExprKind.And:
                    var height = 0;
                    foreach (var item in expr.Items)
                    {
                        // Series items are placed side by side, and the height is that of the
                        // tallest.
                        height = Math.Max(height, Layout(item, row, column, grid));
                        column += Width(item);
                    }

                    return height;
                // Each branch goes below the previous one, padded with links to the common width.
                // Every row from the first branch to the row above the last branch is then joined
                // downward on the right edge of the column before (skipped at the rail, which
                // joins all rows already) and of the last column. Example: Or(A, And(B, C)) at
                // (0,0) puts A at (0,0) with a link at (0,1), B and C on row 1, and joins (0,1) to
                // (1,1); the height is 2.
                case ExprKind.Or:
                    var width = Width(expr);
                    var top = row;
                    var lastTop = row;
                    foreach (var item in expr.Items)
                    {
                        lastTop = row;
                        var itemHeight = Layout(item, row, column, grid);
                        for (var c = column + Width(item); c < column + width; c++)
                        {
                            grid.Add(ProgramElementTypes.HorizontalLink, row, c, string.Empty);
                        }

                        row += itemHeight;
                    }

                    for (var r = top; r < lastTop; r++)
                    {
                        if (column > 0)
                        {
                            grid.Join(r, column - 1);
                        }

                        grid.Join(r, column + width - 1);
                    }

                    return row - top;
                default:
                    // The constant draws nothing but still takes one row.
                    return 1;
            }
        }

        /// <summary>
        /// Picks the contact for a literal: a bracketed operand is a comparison block; otherwise
        /// the modifier chooses, and an unmatched .Q operand becomes a normal contact with that
        /// operand.
        /// </summary>
        private static ProgramElementTypes ContactType(Expr literal)
        {
            if (literal.Operand.StartsWith("["))
            {
                return ProgramElementTypes.ComparisonBlock;
            }

            switch (literal.Modifier)
            {
                case "N":
                    return ProgramElementTypes.NormallyClosedContact;
                case "R":
                    return ProgramElementTypes.RisingEdgeContact;
                case "F":
                    return ProgramElementTypes.FallingEdgeContact;
                default:
                    return ProgramElementTypes.NormalContact;
            }
        }

        #endregion

        #region Expressions and grid

        private enum ExprKind
        {
            False,
            True,
            Lit,
            And,
            Or
        }

        /// <summary>
        /// Boolean tree shared by both directions. Its setters are private, so only its factories
        /// build composites, and they keep it flat: no And holds an And, no Or holds an Or, and no
        /// composite holds True or False.
        /// </summary>
        private class Expr
        {
            /// <summary>
            /// Shared instances; From leaves non-literals untouched, so these never get a source.
            /// </summary>
            public static readonly Expr True = new Expr { Kind = ExprKind.True };

            public static readonly Expr False = new Expr { Kind = ExprKind.False };

            public ExprKind Kind { get; private set; }

            public string Modifier { get; private set; }

            public string Operand { get; private set; }

            public List<Expr> Items { get; private set; }

            /// <summary>
            /// Gets the element a literal was read from (null for one read from the IL).
            /// </summary>
            public LadderEntity Source { get; private set; }

            /// <summary>
            /// Gives a literal the element it is read from.
            /// </summary>
            public Expr From(LadderEntity element)
            {
                // The source is set in place and the same literal returned, so it must be a
                // literal made for this one element.
                if (this.Kind == ExprKind.Lit)
                {
                    this.Source = element;
                }

                return this;
            }

            /// <summary>
            /// Adds the elements the literals of the expression were read from.
            /// </summary>
            public void AddSources(ICollection<LadderEntity> elements)
            {
                if (this.Source != null)
                {
                    elements.Add(this.Source);
                }

                // Literals and constants have no items, so the recursion stops at them.
                foreach (var item in this.Items ?? new List<Expr>())
                {
                    item.AddSources(elements);
                }
            }

            public static Expr Lit(string modifier, string operand)
            {
                return new Expr { Kind = ExprKind.Lit, Modifier = modifier, Operand = operand };
            }

            /// <summary>
            /// Example: And(And(A, B), C) gives one And of A, B and C; And(True, A) gives A; any
            /// False operand gives False.
            /// </summary>
            public static Expr And(Expr left, Expr right)
            {
                if (left.Kind == ExprKind.False || right.Kind == ExprKind.False)
                {
                    return False;
                }

                if (left.Kind == ExprKind.True)
                {
                    return right;
                }

                if (right.Kind == ExprKind.True)
                {
                    return left;
                }

                var items = new List<Expr>();
                items.AddRange(left.Kind == ExprKind.And ? left.Items : new List<Expr> { left });
                items.AddRange(right.Kind == ExprKind.And ? right.Items : new List<Expr> { right });
                return new Expr { Kind = ExprKind.And, Items = items };
            }

            /// <summary>
            /// Any True term makes the whole Or True; all False or no terms give False; a single
            /// remaining term is returned alone.
            /// </summary>
            public static Expr Or(List<Expr> terms)
            {
                var items = new List<Expr>();
                foreach (var term in terms.Where(t => t.Kind != ExprKind.False))
                {
                    if (term.Kind == ExprKind.True)
                    {
                        return True;
                    }

                    items.AddRange(term.Kind == ExprKind.Or ? term.Items : new List<Expr> { term });
                }

                return items.Count == 0 ? False : items.Count == 1 ? items[0] : new Expr { Kind = ExprKind.Or, Items = items };
            }
        }

        /// <summary>
        /// Element list built by ToLadder; cells are found by span, so placing at a cell covered by
        /// a wider element reuses and overwrites that element.
        /// </summary>
        private class LadderGrid
        {
            public LadderGrid()
            {
                this.Elements = new List<LadderEntity>();
            }

            public List<LadderEntity> Elements { get; private set; }

            public int Width
            {
                // Counts only the columns used by contacts, blocks and links, so outputs at the
                // right edge do not count against the room checks in ToLadder; an empty grid has
                // width 0.
                get { return this.Elements.Where(e => !LadderIlConverter.IsOutput(e.ElementType)).Select(e => e.Column + e.Width).DefaultIfEmpty(0).Max(); }
            }

            public LadderEntity Add(ProgramElementTypes type, int row, int column, string address)
            {
                var element = this.At(row, column);
                int width, height;
                LadderElementFactory.GetSize(type, out width, out height);
                element.ElementType = type;
                element.Width = width;
                element.Height = height;
                element.Address = address;
                // Connection bits are ORed, so vertical joins made on the same cell before or
                // after are kept.
                element.Connections |= Connections.Horizontal;
                return element;
            }

            /// <summary>
            /// Joins the right edge of a cell to the right edge of the cell below.
            /// </summary>
            public void Join(int row, int column)
            {
                this.At(row, column).Connections |= Connections.Down;
                this.At(row + 1, column).Connections |= Connections.Up;
            }

            private LadderEntity At(int row, int column)
            {
                // Returns the element covering the cell or adds a None placeholder, which lets
                // Join mark cells that no element occupies yet.
                var element = this.Elements.FirstOrDefault(e => e.Row == row && e.Column <= column && column < e.Column + e.Width);
                if (element == null)
                {
                    element = new LadderEntity { Row = row, Column = column, ElementType = ProgramElementTypes.None };
                    this.Elements.Add(element);
                }

                return element;
            }
        }

        #endregion
    }
}
